/*
 * Plays one-shot sound effects: callers pass an AUDIO value, and Play maps it to an assigned clip,
 * picking a random variant for clicks and moves. Each clip plays through a temporary source at the
 * world origin.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public enum AUDIO {
        ATTACK,
        DEATH,
        CLICK,
        MOVE,
        HURT,
        MISS,

    }

    public AudioClip attack;
    public AudioClip death;
    public AudioClip hurt;
    public AudioClip miss;
    public AudioClip [] click;
    public AudioClip[] move;
    public AudioClip[] annoyed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play(AUDIO audio) {
        switch (audio) {
            case AUDIO.ATTACK: AudioSource.PlayClipAtPoint(attack, Vector2.zero); break;
            case AUDIO.DEATH: AudioSource.PlayClipAtPoint(death, Vector2.zero); break;
            case AUDIO.HURT: AudioSource.PlayClipAtPoint(hurt, Vector2.zero); break;
            case AUDIO.MISS: AudioSource.PlayClipAtPoint(miss, Vector2.zero); break;

            // The integer Random.Range excludes its upper bound, so three clips give index 0, 1 or
            // 2. The array needs at least one clip.
            case AUDIO.CLICK: AudioSource.PlayClipAtPoint(click[Random.Range(0,click.Length)], Vector2.zero); break;
            case AUDIO.MOVE: AudioSource.PlayClipAtPoint(move[Random.Range(0, move.Length)], Vector2.zero); break;
        
        }
    }

    /// <summary>
    /// The caller must pass an index from 0 to annoyed.Length - 1.
    /// </summary>
    public void PlayAnnoyed(int index) {
        AudioSource.PlayClipAtPoint(annoyed[index], Vector2.zero);
    }
}

using UnityEngine;

public class CameraControls : MonoBehaviour
{
    private int SW;  // ScreenWidth
    private int SH;  // ScreenHeight
    public int boundary = 50;  // Distance in pixels from the edge of the screen to trigger the camera panning.
    public int speed = 5;  // Speed of the camera when being panned.
    public bool PanningEnabled;

    void Start()
    {
        // Screen size is read once, so edge detection keeps the old size if the window is resized
        // later.
        SW = Screen.width;
        SH = Screen.height;
    }

    void Update()
    {
        if (PanningEnabled) {
            Vector3 camPos = Vector3.zero;
            
            if (Input.mousePosition.x > SW - boundary) {
                camPos.x += speed * Time.deltaTime;
            }
            if (Input.mousePosition.x < boundary) {
                camPos.x -= speed * Time.deltaTime;
            }
            // Mouse height on screen maps to the z axis, moving the camera forward or back.
            if (Input.mousePosition.y > SH - boundary){
                camPos.z += speed * Time.deltaTime;
            }
            if (Input.mousePosition.y < boundary) {
                camPos.z -= speed * Time.deltaTime;
            }

            //Scrolling zoom;)
            if (Input.GetAxis("Mouse ScrollWheel") != 0f)
            {
                float mScroll = speed * Input.GetAxis("Mouse ScrollWheel");

                //Lower bound
                if (transform.position.y - mScroll > 3f)
                {
                    //Upper bound
                    if (transform.position.y - mScroll < 20f) {
                        // Scrolling up gives a positive value and lowers the camera; the move is
                        // applied only if the new height stays strictly between 3 and 20.
                        camPos.y -= mScroll;
                    }
                }
            }

            // Offsets are in world space, so a tilted camera pans level and zooms straight up or down,
            // as the height bounds above assume.
            transform.Translate(camPos, Space.World);
        }
    }
    public void ResetPosition() {
        transform.position = new Vector3(4,6,-4);
    }
}

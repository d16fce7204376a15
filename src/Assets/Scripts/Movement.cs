/*
 * Player controller that sets horizontal velocity from the Horizontal axis every frame. It allows
 * a jump only while the body touches another collider, and moves the main camera to follow the
 * player. The camera keeps the offset it had at Start, shifted vertically by cameraOffsetY.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float moveSpeed = 5f;
    public float jumpForce = 10f;
    public AudioSource jumpAudio;

    private Rigidbody2D rb;
    private bool isGrounded;

    public float cameraOffsetY = -2f;

    private Camera mainCamera;
    private Vector3 initialCameraOffset;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        mainCamera = Camera.main;

        if (mainCamera != null)
        {
            // Stored as player minus camera, so UpdateCameraPosition subtracts it to get back to
            // the camera's own position.
            initialCameraOffset = transform.position - mainCamera.transform.position;
        }
    }

    void Update()
    {
        // With no layer mask this counts contact on any layer as grounded.
        isGrounded = rb.IsTouchingLayers();
        float horizontalInput = Input.GetAxis("Horizontal");
        rb.velocity = new Vector2(horizontalInput * moveSpeed, rb.velocity.y);

        if (isGrounded)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("Jump"))
            {
                // Sets vertical speed directly rather than adding force, so jump height does not
                // depend on the current fall speed.
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);
                if (jumpAudio != null)
                {
                    jumpAudio.Play();
                }
            }
        }
        UpdateCameraPosition();
    }

    void UpdateCameraPosition()
    {
        if (mainCamera != null)
        {
            Vector3 targetPosition = transform.position - initialCameraOffset;
            // Example: player and camera both at y=0 at Start give an offset of 0, so
            // cameraOffsetY -2 puts the camera at y=-2.
            targetPosition.y += cameraOffsetY;
            targetPosition.z = mainCamera.transform.position.z;
            mainCamera.transform.position = targetPosition;
        }
    }
}

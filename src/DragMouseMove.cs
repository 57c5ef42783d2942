/*
 * While the left mouse button is held, each physics step casts a ray from the main camera through
 * the cursor. It then sets the rigidbody's horizontal velocity toward the first Road-tagged hit in
 * the returned array. Otherwise the velocity is cleared.
 */
using UnityEngine;

public class DragMouseMove : MonoBehaviour {
    private Vector3 mousePosition;
    private Rigidbody rb;

    private float moveSpeed = 1000f;

    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate() {
        if (Input.GetMouseButton(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray);
            foreach (RaycastHit hit in hits) {
                if (hit.collider.gameObject.tag == "Road") {
                    // The direction is normalized in 3D before y is dropped, so a height gap
                    // between body and hit point gives a horizontal speed below moveSpeed.
                    Vector3 worldDirection = (hit.point - transform.position).normalized;

                    Debug.Log(hit.point);
                    rb.velocity = new Vector3(worldDirection.x * moveSpeed, 0, worldDirection.z * moveSpeed);
                    break;
                }
            }

            Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
        }
        else {
            rb.velocity = Vector2.zero;
        }
    }
}

/*
 * Lets the left mouse button drag the camera, so the world point grabbed at the press stays under
 * the cursor.
 */
using UnityEngine;

namespace Medvedya.CameraUtilities
{
    public class DragCamera2D : MonoBehaviour
    {
        private Vector2 lastPos;
        private bool drag = false;
        void Update()
        {
            if(Input.GetMouseButtonDown(0)){                
                drag = true;
                // The world point under the cursor at the press is kept for the whole drag.
                lastPos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            }
            if (drag)
            {
              
                Vector2 pos =  GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                // Moves the camera so the grabbed point returns under the cursor. For example, if
                // the grab was at world x 2 and the cursor now maps to x 3, the camera shifts by
                // -1.
                GetComponent<Camera>().transform.position = GetComponent<Camera>().transform.position + (Vector3)(lastPos - pos);
            }
            if(Input.GetMouseButtonUp(0)){
                drag = false;
            }
        }
        /// <summary>
        /// Re-anchors the grab to the current cursor, for use when the camera has been moved by
        /// other code.
        /// </summary>
        public void reset(){
            lastPos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
        }
    };
}

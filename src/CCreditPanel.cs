/*
 * Credits panel that names itself, destroys itself when its Exit button fires, and opens an
 * external web page on a left-button release over its collider.
 */
using UnityEngine;

public class CCreditPanel : MonoBehaviour {

    private const int ON_MOUSE_UP = 1;

    private GameObject _oParent;
    private CGfxButton _oButExit;

        void Start () {
            _oParent = this.gameObject;
           _oParent.name = "CreditsPanel";

           _oButExit = transform.Find("Exit").GetComponent<CGfxButton>();
           _oButExit.addEventListener(ON_MOUSE_UP, _onExit);
        }
        
        private void _onExit(params object[] aParam) {
            Destroy(this.gameObject);
    }

        /// <summary>
        /// Unity calls this every frame while the pointer is over the collider; GetMouseButtonUp is
        /// true only on the release frame.
        /// </summary>
        private void OnMouseOver() {
            if (Input.GetMouseButtonUp(0)){
                Application.OpenURL("http://www.studio-site.example/");
            }
        }
    
}

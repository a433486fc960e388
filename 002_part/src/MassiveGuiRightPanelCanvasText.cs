/*
 * Deactivates this object in LateUpdate whenever the linked MassiveGui's own GameObject is
 * inactive.
 */
using UnityEngine; 

public class MassiveGuiRightPanelCanvasText : MonoBehaviour {

    public MassiveGui massiveGui; 

    public void LateUpdate() {
        if (!massiveGui.gameObject.activeSelf) {
            gameObject.SetActive(false); 
        }
    }

}

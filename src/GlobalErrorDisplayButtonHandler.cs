/*
 * Forwards a click on an NGUI widget to the GlobalErrorDisplayHelper on objectHavingScript, hiding
 * the error panel when the button is set to HidePanel.
 */
using UnityEngine;

public class GlobalErrorDisplayButtonHandler : MonoBehaviour {
		public enum ButtonClicked{None,HidePanel};
		
		public GameObject objectHavingScript;
		
		public ButtonClicked clickedButtonName = ButtonClicked.HidePanel;
	
		
		void Start() {
		
		}
		
		void OnClick(){
			
			switch(clickedButtonName)
			{
				case ButtonClicked.HidePanel:
					GlobalErrorDisplayHelper globalErrorDisplayHelper = objectHavingScript.GetComponent<GlobalErrorDisplayHelper>();

					globalErrorDisplayHelper.HideErrorDisplayMessage();
				break;
			}
		
		}
		
		
	
}

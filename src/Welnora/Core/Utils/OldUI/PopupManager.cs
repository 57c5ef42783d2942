/*
 * Reparents popups under a canvas found by name, toggles a blocker panel for modal popups, and can
 * chain one popup's hide into another's show. Instance holds the most recently awakened manager.
 */
using UnityEngine;

namespace Welnora.Core.Utils.OldUI
{
	public class PopupManager : MonoBehaviour
	{
		public static PopupManager Instance { get; private set; }
		
		private GameObject _uiCanvas;
		private GameObject _blockerPanel;

		private void Awake()
		{
			Instance = this;
			// Requires a scene object named "PopupCanvas" with a direct child "Blocker"; without
			// them Awake throws.
			_uiCanvas = GameObject.Find("PopupCanvas");
			_blockerPanel = _uiCanvas.GetChild("Blocker");
		}
		
		public void Show(Popup popup)
		{
			// worldPositionStays is false, so the popup keeps its local layout relative to the
			// canvas.
			popup.gameObject.transform.SetParent(_uiCanvas.transform, false);
			_blockerPanel.SetActive(popup.IsModal);
			
			// A one-shot subscription: OnHideEnd removes itself, so each Show adds exactly one
			// handler.
			popup.HideEnd += OnHideEnd;
			popup.Show();
		}
		
		public void Swap(Popup oldPopup, Popup newPopup)
		{
			oldPopup.HideEnd += OnOldPopupHideEnd;
			oldPopup.Hide(ExitCode.Close);
			
			// Removes itself on first call, so the new popup is shown only once. Handlers run in
			// subscription order: OnHideEnd from the earlier Show clears the blocker first, and
			// then Show sets it again for the new popup.
			void OnOldPopupHideEnd(Popup popup)
			{
				popup.HideEnd -= OnOldPopupHideEnd;
				Show(newPopup);
			}
		}
		
		private void OnHideEnd(Popup popup)
		{
			popup.HideEnd -= OnHideEnd;
			_blockerPanel.SetActive(false);
		}
	}
}

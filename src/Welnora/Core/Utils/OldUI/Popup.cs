/*
 * A popup that starts hidden, plays "Show"/"Hide" Animator triggers when it has an Animator, and
 * otherwise raises ShowEnd or HideEnd at once. Hide records an ExitCode before hiding, so HideEnd
 * listeners can read how the popup was closed.
 */
using System;
using UnityEngine;

namespace Welnora.Core.Utils.OldUI
{
	public class Popup : MonoBehaviour
	{
		[SerializeField]
		private bool _isModal = true;

		public bool IsModal
		{
			get
			{
				return _isModal;
			}
		}
		
		private Animator _animator;
		
		public ExitCode ExitCode { get; private set; }
        /// <summary>
        /// Both events start with an empty handler, so they can be invoked without null checks.
        /// </summary>
        public event Action ShowEnd = () => { };
        public event Action<Popup> HideEnd = popup => { };
        
		private void Awake()
		{
			_animator = this.GetComponent<Animator>();
			ExitCode = ExitCode.Close;
			// Deactivates itself on Awake, so a popup stays hidden until Show is called.
			this.gameObject.SetActive(false);
		}
		
		public void Show()
		{
			gameObject.SetActive(true);
			if ( _animator )
			{
				_animator.SetTrigger("Show");
			}
			else
			{
				DispatchShowEnd();
			}
		}
		
		public void Hide(ExitCode exitCode)
		{
			// Stored before hiding so that HideEnd handlers see the new code.
			ExitCode = exitCode;
			if ( _animator )
			{
				_animator.SetTrigger("Hide");
			}
			else
			{
				DispatchHideEnd();
			}
		}
		
		private void DispatchShowEnd()
		{
			ShowEnd();
		}
		
		private void DispatchHideEnd()
		{
			// Listeners run while the popup is still active. It is deactivated only afterwards.
			HideEnd(this);
			gameObject.SetActive(false);
		}
	}
}

using UnityEngine;

namespace Welnora.Core.UI
{
	/// <summary>
	/// Base of the game's popups. With an Animator, Show and Hide set its "Show" and "Hide" triggers; without
	/// one the popup shows and hides at once.
	/// </summary>
	public class Popup : MonoBehaviour
	{
		private Animator _animator;

		public string ExitCode { get; private set; }

		public virtual void Awake()
		{
			_animator = GetComponent<Animator>();
		}

		public void Show()
		{
			gameObject.SetActive(true);
			if ( _animator )
			{
				_animator.SetTrigger("Show");
			}
		}

		public virtual void Hide(string exitCode = "close")
		{
			// Set before hiding so that whoever reacts to the hide can read it.
			ExitCode = exitCode;
			if ( _animator )
			{
				_animator.SetTrigger("Hide");
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}

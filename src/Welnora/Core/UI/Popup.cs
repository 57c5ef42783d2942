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

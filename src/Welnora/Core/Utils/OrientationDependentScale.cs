/*
 * Applies a uniform local scale chosen by screen orientation. The scale is set when the component
 * is enabled and again on each ScreenObserver orientation change, until it is disabled.
 */
using UnityEngine;

namespace Welnora.Core.Utils
{
	public class OrientationDependentScale : MonoBehaviour
	{
		[SerializeField]
		private float _portraitScale = 1.0f;
		[SerializeField]
		private float _landscapeScale = 1.0f;
		
		private void OnEnable()
		{
			ScreenObserver.OrientationChanged += OnOrientationChanged;

			// Applies the current orientation immediately rather than waiting for the next change
			// event.
			OnOrientationChanged(ScreenObserver.Orientation);
		}

		private void OnDisable()
		{
			ScreenObserver.OrientationChanged -= OnOrientationChanged;
		}
		
		private void OnOrientationChanged(Orientation orientation)
		{
			// Sets all three axes to the same factor, replacing any previous scale.
			transform.localScale = Vector3.one * (orientation == Orientation.Portrait ? _portraitScale : _landscapeScale);
		}
	}
}

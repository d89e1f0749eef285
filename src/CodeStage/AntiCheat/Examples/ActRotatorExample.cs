namespace CodeStage.AntiCheat.Examples
{
	using UnityEngine;

	/// <summary>
	/// Basic object rotator script used in Anti-Cheat Toolkit examples.
	/// </summary>
	[AddComponentMenu("")]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range (1f, 100f)]
		public float speed = 5f;

		private void Update()
		{
			// Scaled by frame time, so speed is degrees per second about the Y axis.
			transform.Rotate (0, speed * Time.deltaTime, 0);
		}
	}
}

using UnityEngine;

/// <summary>
/// Scrolls the main texture endlessly, with the offset driven by elapsed game time.
/// </summary>
public class OffsetMove : MonoBehaviour {

	public Vector2 direction;
	public float speed = 1f;

	// Update is called once per frame
	void Update () {
		renderer.material.SetTextureOffset ("_MainTex", direction * (Time.time * speed));
	}
}

/*
 * Copies the camera image unchanged when intensity is zero; otherwise blits it through a
 * Hidden/BWDiffuse material with _bwBlend set to intensity.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BWEffect : MonoBehaviour {
	public float intensity;
	private Material material;

	private void Awake() {
		material = new Material(Shader.Find("Hidden/BWDiffuse"));
	}

	private void OnRenderImage(RenderTexture source, RenderTexture destination) {
		if (intensity == 0) {
			Graphics.Blit(source, destination);
			return;
		}

		material.SetFloat("_bwBlend", intensity);
		Graphics.Blit(source, destination, material);
	}
}

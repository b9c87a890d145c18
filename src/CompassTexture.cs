/*
 * Holds a renderer and a texture array; no behaviour.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class CompassTexture : MonoBehaviour
{
	public Renderer rend;

	public Texture[] textures;
}

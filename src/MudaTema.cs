/*
 * On Awake, applies a theme: textures on the scenery and particle materials, friction on the 2D
 * physics material, and a background texture only if both it and its renderer are set.
 */
using UnityEngine;

public class MudaTema : MonoBehaviour {
	public Material cenario;
	public Texture textura;
	public Material particula;
	public Texture texturaParticula;
	public PhysicsMaterial2D worldMaterial;
	public float friction;
	
	public Texture bkgTexture;
	public Renderer bkg;
	
	void Awake(){
		cenario.mainTexture = textura;
		particula.mainTexture = texturaParticula;
		worldMaterial.friction = friction;
		if(bkg != null && bkgTexture != null){
			bkg.material.mainTexture = bkgTexture;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

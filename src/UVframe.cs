/*
 * Each frame, including in the editor, selects one cell of a grid texture by setting the shared
 * material's texture scale and offset.
 */
using UnityEngine;

[ExecuteInEditMode]

public class UVframe : MonoBehaviour {
	
	public int id = 0;	
	public int nLinhas = 1;
	public int nColunas = 1;
	
	


	// Use this for initialization
	void Start () {
	
		

	}
	
	// Update is called once per frame
	void Update () {

		
		if(this.renderer.enabled)
		{
			this.renderer.sharedMaterials[0].SetTextureScale("_MainTex", new Vector2(1.0f / nColunas, 1.0f / nLinhas));
			// Cells run row by row: with 4 columns, id 5 is column 1, row 1.
			this.renderer.sharedMaterials[0].SetTextureOffset("_MainTex", new Vector2((1.0f / nColunas)*(id%nColunas), (1.0f / nLinhas)*(id/nColunas)));
		}
	}
}

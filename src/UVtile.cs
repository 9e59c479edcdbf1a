/*
 * At Start, squeezes the mesh's vertical UVs into one of nTiles horizontal strips, so only strip
 * number tile of the texture shows.
 */
using UnityEngine;

public class UVtile : MonoBehaviour {
	
	MeshFilter meshFilter;
	public float nTiles;
	public int tile;
	
	
	
	
    

	// Use this for initialization
	void Start () {
		meshFilter = this.GetComponent<MeshFilter>();
		
		
		
		Vector2[] UVs = meshFilter.mesh.uv;
		
        float tileStep = 1f/nTiles;
        
        for(int i=0;i<UVs.Length;i++)
        {
                UVs[i].y = UVs[i].y * tileStep + tile *tileStep;
        }     

        
		
		meshFilter.mesh.uv = UVs;
		
	}
}

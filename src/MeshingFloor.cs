/*
 * Builds an isometric floor as one mesh of textured quads on targetRender, all using the atlas
 * cell picked by FloorNum. BuildObject lays out grid positions for x in [X_Neg, X_Pos) and y in
 * [Y_Neg, Y_Pos), and CalculateTri turns each position into a quad. ChangeFloor, FloorAddX, Build
 * and OnValidate all rebuild through it. Awake publishes the component as the static instance and,
 * when changeColor is set, starts a timed loop that moves UnderFloor's colour around the hue
 * wheel.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshingFloor : MonoBehaviour {

	public GameObject targetRender;
	public int SortingLayer = 200;

	public string[] nameList;
	public Vector2[] Texture_Pos;
	public Vector2 Texture_Size;
	public Vector2 Texture_Whole_Size;
	public Vector2 Pic_Size;
	public int FloorNum = 0;

	public int X_Pos = 0;
	public int X_Neg = 0;
	public int Y_Pos = 0;
	public int Y_Neg = 0;

	public bool switch1 = false;
	public bool switch2 = false;

	GameObject Product = null;

	//讓這個腳本的實作成為Singleton，被其他人存取
	private static MeshingFloor Instance = null;
	/// <summary>
	/// Returns whichever instance ran Awake last, or null before any has.
	/// </summary>
	public static MeshingFloor GetInstance(){
		return Instance;
	}


	public bool changeColor = false;
	public SpriteRenderer UnderFloor = null;

	float color_TO_R;
	float color_TO_G;
	float color_TO_B;

	// Use this for initialization
	void Awake () {
		Instance = this; //將Singleton接起來
		if (changeColor == true) {
			AutoChangeColor ();
		}
	}
	
	
	void produceMarker(){
	}		


	public void BuildObject(){
		List<Vector3> BuildList = new List<Vector3> ();
		// An empty range on either axis yields no tiles and an empty mesh.
		for (int x = X_Neg;x < X_Pos;x++){
			for (int y = Y_Neg;y < Y_Pos;y++){
				Vector3 newPos;
				// Each x step moves half a tile right and down, and each y step moves half a tile
				// right and up: with Pic_Size (2,1) and both negatives 0, cell x=1, y=2 sits at
				// (3, 0.5).
				float px = Pic_Size.x / 2 * X_Neg + Pic_Size.x / 2 * (y - (X_Neg) + (x - Y_Neg));
				float py = Pic_Size.y / 2 * (0-x) + Pic_Size.y / 2 * y;
				newPos = new Vector3 (px, py, 0);

				BuildList.Add(newPos);
			}
		}

		CalculateTri (BuildList);
		targetRender.GetComponent<Renderer> ().sortingOrder = SortingLayer;

	}
	public void ChangeFloor(int i){
		// Wraps the index to the number of atlas cells: with four cells, 6 becomes 2.
		i %= Texture_Pos.Length;
		FloorNum = i;

		BuildObject ();
	}
	public void FloorAddX(int i){
		X_Pos += i;
		BuildObject ();
	}




	private void CalculateTri(List<Vector3> sortedList){

		List<Vector3> p_vec = new List<Vector3>();
		List<Vector2> u_vec = new List<Vector2>();
		List<Vector3> n_vec = new List<Vector3>();
		List<int> t_list = new List<int>();
		int num = 0;

		foreach(Vector3 tempPos in sortedList){
			Vector3 pos = tempPos;
			int i = FloorNum;

			// Converts the cell index to UV bounds, where Tex_Y2 holds the far u edge and Tex_X2
			// the far v edge. Cell (1,0) of size 64 in a 256 atlas spans u 0.25 to 0.5 and v 0 to
			// 0.25.
			float Tex_X = Texture_Pos [i].x * Texture_Size.x / Texture_Whole_Size.x;
			float Tex_Y = Texture_Pos [i].y * Texture_Size.y / Texture_Whole_Size.y;
			float Tex_Y2 = (Texture_Pos [i].x + 1) * Texture_Size.x / Texture_Whole_Size.x;
			float Tex_X2 = (Texture_Pos [i].y + 1) * Texture_Size.y / Texture_Whole_Size.y;


			u_vec.Add(new Vector2( Tex_X,Tex_Y));
			p_vec.Add(new Vector3(pos.x - Pic_Size.x / 2,pos.y - Pic_Size.y / 2, 0));
			n_vec.Add (Vector3.up);
			u_vec.Add(new Vector2(Tex_Y2,Tex_X2));
			p_vec.Add(new Vector3(pos.x + Pic_Size.x / 2,pos.y + Pic_Size.y / 2, 0));
			n_vec.Add (Vector3.up);
			u_vec.Add(new Vector2(Tex_Y2,Tex_Y));
			p_vec.Add(new Vector3(pos.x + Pic_Size.x / 2,pos.y - Pic_Size.y / 2, 0));
			n_vec.Add (Vector3.up);
			u_vec.Add(new Vector2(Tex_X,Tex_X2));
			p_vec.Add(new Vector3(pos.x - Pic_Size.x / 2,pos.y + Pic_Size.y / 2, 0));			
			n_vec.Add (Vector3.up);
			// Vertices go bottom-left, top-right, bottom-right, top-left, so triangles (0,1,2) and
			// (0,3,1) cover the quad; each tile adds four vertices and six indices.
			t_list.Add(0 + num);
			t_list.Add(1 + num);
			t_list.Add(2 + num);
			t_list.Add(0 + num);
			t_list.Add(3 + num);
			t_list.Add(1 + num);
			num += 4;
		}

		MeshFilter meshFilter = targetRender.GetComponent <MeshFilter>();
		// Clearing the mesh first avoids the old index list pointing past a shorter
		// vertex array.
		if (meshFilter != null && meshFilter.mesh != null) {
			targetRender.GetComponent <MeshFilter>().mesh.Clear();
			targetRender.GetComponent <MeshFilter>().mesh.vertices = p_vec.ToArray();
			targetRender.GetComponent <MeshFilter>().mesh.uv = u_vec.ToArray();
			targetRender.GetComponent <MeshFilter>().mesh.triangles = t_list.ToArray();
			targetRender.GetComponent <MeshFilter>().mesh.normals = n_vec.ToArray();

		}
	}
 //在editor裡操作
 //呼叫BuildObject
	void OnValidate () {
		// Both switches must be on, so editing a single field in the editor does not rebuild the
		// mesh.
		if (switch1 == true && switch2 == true) {
			BuildObject ();
		}
	}
	public void Build(){
		BuildObject ();
	}
	void AutoChangeColor(){
		//當前亮度
		float R = UnderFloor.color.r;
		float G = UnderFloor.color.g;
		float B = UnderFloor.color.b;
		//初始化
		if (color_TO_G == 0 && color_TO_R == 0 && color_TO_B == 0) {
			// All steps being zero marks the first call: the colour starts at red and green begins
			// to rise.
			R = 1;
			G = 0;
			B = 0;
			color_TO_R = 0;
			color_TO_G = 1/15f;
			color_TO_B = 0;
		}
		//第一次判斷
		else {
			// Clamping makes each ramp land on exactly 0 or 1, so the corner tests below can
			// match; mid-ramp no test matches and the current step is kept.
			R = Mathf.Max (Mathf.Min (R + color_TO_R, 1),0);
			G = Mathf.Max (Mathf.Min (G + color_TO_G, 1),0);
			B = Mathf.Max (Mathf.Min (B + color_TO_B, 1),0);
			//紅->黃
			if (R >= 1 && G <= 0 && B <= 0) {
				color_TO_R = 0;
				color_TO_G = 1/15f;
				color_TO_B = 0;
			}
			//黃->綠
			else if (R >= 1 && G >= 1 && B <= 0) {
				color_TO_R = -1/15f;
				color_TO_G = 0;
				color_TO_B = 0;

			}
			//綠->藍
			else if (R <= 0 && G >= 1 && B <= 0) {
				color_TO_R = 0;
				color_TO_G = 0;
				color_TO_B = 1/15f;

			}
			//藍->粉紅
			else if (R <= 0 && G >= 1 && B >= 1) {
				color_TO_R = 0;
				color_TO_G = -1/15f;
				color_TO_B = 0;

			}
			//粉紅->紅
			else if (R <= 0 && G <= 0 && B >= 1) {
				color_TO_R = 1/15f;
				color_TO_G = 0;
				color_TO_B = 0;

			}
			//紅->深紅
			else if (R >= 1 && G <= 0 && B >= 1) {
				color_TO_R = 0;
				color_TO_G = 0;
				color_TO_B = -1/15f;

			}
		}

		UnderFloor.color = new Color (R, G, B);

		// UnderFloor is read again on each tick, so a colour set elsewhere feeds into the next
		// step.
		Invoke ("AutoChangeColor", 0.15f);
	}
}

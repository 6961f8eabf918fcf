/*
 * Builds one mesh of textured quads from the children of ObjectParet, run from the editor when
 * both switches are on. BuildObject orders the children by world y, highest first. CalculateTri
 * then puts a quad at each child's position, using the atlas cell matched from the child's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshingTool : MonoBehaviour {

	public GameObject targetRender;
	public Transform ObjectParet;
	public string[] nameList;
	public Vector2[] Texture_Pos;
	public Vector2 Texture_Size;
	public Vector2 Texture_Whole_Size;
	public Vector2 Pic_Size;

	public bool switch1 = false;
	public bool switch2 = false;


	GameObject Product = null;


	public void BuildObject(){
		List<GameObject> BuildList = new List<GameObject> ();
		// Insertion sort by descending y; a child of equal height goes after those already placed.
		// Heights 1, 3, 2 end up as 3, 2, 1.
		foreach (Transform t in ObjectParet) {
			float Height = t.position.y;
			if (BuildList.Count == 0) {
				BuildList.Add (t.gameObject);
			} else {
				for (int i = 0; i < BuildList.Count; i++) {
					Debug.Log ("GG");
					if (Height > BuildList [i].transform.position.y) {
						Debug.Log ("Higher");
						BuildList.Insert (i, t.gameObject);
						break;
					} else {
						if (i == BuildList.Count - 1) {
							Debug.Log ("End");
							BuildList.Add (t.gameObject);

							break;
						}
					}
				}
			}
		}

		CalculateTri (BuildList);
	}

	private void CalculateTri(List<GameObject> sortedList){
		List<Vector3> p_vec = new List<Vector3>();
		List<Vector2> u_vec = new List<Vector2>();
		List<Vector3> n_vec = new List<Vector3>();
		List<int> t_list = new List<int>();
		int num = 0;

		foreach(GameObject temp in sortedList){
			Vector3 pos = temp.transform.position; 
			int i = 0;
			// i ends as the index of the first nameList entry contained in the name; with no match
			// it equals nameList.Length, so Texture_Pos needs an entry at that index too.
			foreach(string temp2 in nameList){
				if (temp.name.Contains (temp2)) {
					break;
				}
				i++;
			}
			Debug.Log (temp.name);
			// UV bounds are computed as in MeshingFloor: Tex_Y2 is the far u edge and Tex_X2 the
			// far v edge of the chosen cell.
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
			// Two triangles over the four corners just added; num advances by four so the next
			// quad indexes its own vertices.
			t_list.Add(0 + num);
			t_list.Add(1 + num);
			t_list.Add(2 + num);
			t_list.Add(0 + num);
			t_list.Add(3 + num);
			t_list.Add(1 + num);
			num += 4;
		}

		// targetRender must carry a MeshFilter, since its mesh is read here without a check.
		targetRender.GetComponent <MeshFilter>().mesh.Clear();
		targetRender.GetComponent <MeshFilter>().mesh.vertices = p_vec.ToArray();
		targetRender.GetComponent <MeshFilter>().mesh.uv = u_vec.ToArray();
		targetRender.GetComponent <MeshFilter>().mesh.triangles = t_list.ToArray();
		targetRender.GetComponent <MeshFilter>().mesh.normals = n_vec.ToArray();

	}

	void OnValidate () {
		if (switch1 == true && switch2 == true) {
			BuildObject ();
		}
	}
}

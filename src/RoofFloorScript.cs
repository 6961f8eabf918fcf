/*
 * Builds and controls the roof floor. Setup instantiates the roof prefab once under this object,
 * hands itself and the parent floor to the prefab's RoofController, and builds the MeshingFloor
 * found through the prefab's ChildRedirector.
 */
using UnityEngine;


public class RoofFloorScript :FloorController
{
	public GameObject Roof_pf;

	public void HideWindowShadow()
	{
		// Works only after buildRoof has created floormodel.
		floormodel.GetComponent<RoofController>().ceoRoomShadow.SetActive(false);
	}

	public void ResumeWindowShadow()
	{
		floormodel.GetComponent<RoofController>().ceoRoomShadow.SetActive(true);
	}

    /// <summary>
    /// _so is not used, and repeated calls redo nothing because each step checks whether it already
    /// ran.
    /// </summary>
    public void Setup(int _so,SingleFloorScript _p)
    {
        buildRoof(_p);
    }

    private void buildRoof(SingleFloorScript parent)
    {
        if (floormodel == null)
        {
            floormodel = Instantiate(Roof_pf) as GameObject;
            floormodel.transform.parent = transform;
            floormodel.transform.localScale = Vector3.one;
            floormodel.transform.localPosition = new Vector3(4f, -0.3f, 0);
            floormodel.GetComponent<RoofController>().AssignRoofFloor(this, parent);
        }

        if (meshingFloor == null)
        {
            // Entry 0 of the ChildRedirector carries the MeshingFloor, and Build runs only when it
            // is first fetched.
            meshingFloor = floormodel.GetComponent<ChildRedirector>().GetObject(0).GetComponent<MeshingFloor>();
            meshingFloor.Build();
        }
    }

    private void BuildCEORoom()
	{
    }

    public void SetSingleFloor()
    {
    }

    public void OffSingleFloor()
    {
    }
}

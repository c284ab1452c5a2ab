/*
 * Merges the meshes of this object and its children into one mesh per material when the scene
 * starts. Start gathers every MeshFilter whose Renderer is enabled and has a mesh, moves its
 * vertices into this object's local space, and groups it under each of its shared materials. The
 * source renderers are then disabled. If only one material was found, the combined mesh goes onto
 * this object; otherwise one child object is created per material.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	/// This option has a far longer preprocessing time at startup but leads to better runtime performance.
	public bool generateTriangleStrips = true;

	
	void Start () {
		Component[] filters  = GetComponentsInChildren (typeof(MeshFilter));
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Hashtable materialToMesh = new Hashtable();
		
		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer  = filters[i].GetComponent<Renderer>();
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) {
					// Renderers can list more materials than the mesh has submeshes, so the index
					// is clamped to the last submesh: three materials on a two-submesh mesh give
					// indices 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					// The Hashtable indexer returns null for an unseen material, which sends the
					// first use of each material to the else branch that creates its list.
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null) {
						objects.Add(instance);
					}
					else {
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);
					}
				}
				
				// The originals are hidden so they do not draw on top of the combined result.
				curRenderer.enabled = false;
			}	
		}
		
		foreach (DictionaryEntry de in materialToMesh) {
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			// If flattened then auto-add and assign to first filter!
			if (materialToMesh.Count == 1) {
				// Components are added only when missing, so an existing filter or renderer on
				// this object is reused.
				if (GetComponent(typeof(MeshFilter))==null) {
					gameObject.AddComponent(typeof(MeshFilter));
				}
				if (!GetComponent("MeshRenderer")) {
					gameObject.AddComponent<MeshRenderer>();
				}
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				GetComponent<Renderer>().material = (Material)de.Key;
				GetComponent<Renderer>().enabled = true;
			}
			else {
				// The child gets an identity local transform because the combined vertices are
				// already expressed in this object's local space.
				GameObject go = new GameObject("Combined mesh");
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent<MeshRenderer>();
				go.GetComponent<Renderer>().material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}
}

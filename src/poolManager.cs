/*
 * Keeps pools of pre-made, deactivated copies of prefabs so gameplay reuses objects instead of
 * creating new ones. Start fills the pools, and each Spawn method activates the first idle copy at
 * a position, growing its pool when none is idle. Deactivating a spawned object returns it to its
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class poolManager : MonoBehaviour {


	public static poolManager instance;
	public GameObject eatableObject;
	public GameObject bodyPart;
	public GameObject virus;
	public GameObject ejectedMass;
	public List<GameObject> eatableObjects;
	public List<GameObject> bodyParts;
	public List<GameObject> viruses;
	public List<GameObject> ejectedMasses;

	void Awake()
	{
		// Other scripts reach the pools through this field; with several managers, the last Awake
		// wins.
		instance = this;
	}

	void Start () {
		// Prefill counts only set the starting size, since Spawn calls add copies when needed.
		for(int i=0;i<1000;i++)
		{
			PoolBodyPart();
		}
		for(int i=0;i<200;i++)
		{
			PoolEjectedMass();
		}
		for(int i=0;i<750;i++)
		{
			PoolEatableObject();
		}
	}

	//PoolEjectedMass(), SpawnEjectedMass()
	#region
	GameObject PoolEjectedMass()
	{
		GameObject gameObject = Instantiate(ejectedMass);
		// Starting inactive marks the copy as free for the Spawn scan.
		gameObject.SetActive(false);
		ejectedMasses.Add(gameObject);
		return gameObject;
	}

	public GameObject SpawnEjectedMass(Vector3 position)
	{ 
		// Linear scan: with all 200 prefilled copies active, it checks all 200 before creating a
		// 201st.
		for (int i =0; i<ejectedMasses.Count; i++)
		{ 
			if (!ejectedMasses[i].activeInHierarchy) 
			{ 
				ejectedMasses[i].transform.position = position; 
				ejectedMasses[i].SetActive(true); 
				return ejectedMasses[i]; 
			} 
		} 
		GameObject gameObject = PoolEjectedMass(); 
		gameObject.transform.position = position; 
		gameObject.SetActive(true); 	
		return gameObject; 
	}
	#endregion

	//PoolBodyPart(), SpawnBodyPart()
	#region
	GameObject PoolBodyPart()
	{
		GameObject gameObject = Instantiate(bodyPart);
		gameObject.SetActive(false);
		bodyParts.Add(gameObject);
		return gameObject;
	}

	public GameObject SpawnBodyPart(Vector3 position)
	{ 
		for (int i =0; i<bodyParts.Count; i++)
		{ 
			if (!bodyParts[i].activeInHierarchy) 
			{ 
				// The position is set before activation, so the object becomes active already in
				// place.
				bodyParts[i].transform.position = position; 
				bodyParts[i].SetActive(true); 
				return bodyParts[i]; 
			} 
		} 
		GameObject gameObject = PoolBodyPart(); 
		gameObject.transform.position = position; 
		gameObject.SetActive(true); 	
		return gameObject; 
	}
	#endregion

	//PoolEatableObject(), SpawnEatableObject()
	#region
	GameObject PoolEatableObject()
	{
		GameObject gameObject = Instantiate(eatableObject);
		gameObject.SetActive(false);
		eatableObjects.Add(gameObject);
		return gameObject;
	}

	public GameObject SpawnEatableObject(Vector3 position)
	{
		for (int i =0; i<eatableObjects.Count; i++)
		{ 
			if (!eatableObjects[i].activeInHierarchy) 
			{ 
				eatableObjects[i].transform.position = position; 
				eatableObjects[i].SetActive(true); 
				return eatableObjects[i]; 
			} 
		} 
		// When none is free, the pool grows by one.
		GameObject gameObject = PoolEatableObject(); 
		gameObject.transform.position = position; 
		gameObject.SetActive(true); 	
		return gameObject; 
	}
	#endregion
}

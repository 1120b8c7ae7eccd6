/*
 * Drops pickups when the object is destroyed. For each of health, armor, bombs and money it rolls
 * a chance and, on success, creates between one and the matching maximum of copies near spawnPos.
 * OnApplicationQuit sets a flag so that nothing spawns while the game shuts down.
 */
using UnityEngine;

public class spawnObjectsOnDeath : MonoBehaviour {

	public int healthChance;
	public int armorChance;
	public int bombChance;
	public int moneyChance;

	public int maxHealth;
	public int maxArmor;
	public int maxBombs;
	public int maxMoney;

	public GameObject health;
	public GameObject armor;
	public GameObject bomb;
	public GameObject money;

	public Transform spawnPos;

	bool isQuitting;
	// Use this for initialization
	void Start () {
		// Without a set spawn point, drops appear around this object's own position.
		if (!spawnPos)
		{
			spawnPos = transform;
		}
		if (GameObject.Find("Player").GetComponent<controls>().horseShoe)
		{
			healthChance /= 1;
			armorChance /= 1;
			bombChance /= 1;
			moneyChance /= 1;

			maxHealth *= 1;
			maxArmor *= 1;
			maxBombs *= 1;
			maxMoney *= 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnApplicationQuit()
	{ 
		isQuitting = true;
	}
	
	void OnDestroy()
	{
		if (!isQuitting)
		{
			// Integer Random.Range(0, n) returns 0 to n-1, so a chance of 4 drops one time in
			// four, and a chance of 1 always drops.
			if (Random.Range(0, healthChance) == 0)
			{
				// The upper bound is exclusive, hence +1: maxHealth 3 gives 1, 2 or 3 copies.
				int spawnedAmount = Random.Range(1, maxHealth + 1);
				for(int i = 0; i < spawnedAmount; i++)
				{				
					// Integer offsets of -1 or 0 on each axis place every copy at one of eight
					// spots around spawnPos.
					Instantiate(health, spawnPos.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)), Quaternion.identity);
				}
			}
			
			if (Random.Range(0, armorChance) == 0)
			{
				int spawnedAmount = Random.Range(1, maxArmor + 1);
				for(int i = 0; i < spawnedAmount; i++)
				{				
					Instantiate(armor, spawnPos.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)), Quaternion.identity);
				}
			}
			
			if (Random.Range(0, bombChance) == 0)
			{
				int spawnedAmount = Random.Range(1, maxBombs + 1);
				for(int i = 0; i < spawnedAmount; i++)
				{				
					Instantiate(bomb, spawnPos.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)), Quaternion.identity);
				}
			}
			
			if (Random.Range(0, moneyChance) == 0)
			{
				int spawnedAmount = Random.Range(1, maxMoney + 1);
				for(int i = 0; i < spawnedAmount; i++)
				{				
					Instantiate(money, spawnPos.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)), Quaternion.identity);
				}
			}
		}
	}
}

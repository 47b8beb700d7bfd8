/*
 * Spawns falling objects near the player. A coroutine calls Launch at a fixed interval, and each
 * call picks a horizontal spot beside the player. One random roll then decides which prefabs are
 * created, at height 5 or above. Awake must run first, because Launch relies on the camera borders
 * and player-width insets it computes.
 */
using System.Collections;
using UnityEngine;

public class Lançador : MonoBehaviour
{
	public GameObject prefab;
	public GameObject prefabII;
	public GameObject prefabIII;
	public float time;
	public float distanceRate;
	public float badSpawnRate;
	public Transform playerTrans;
	public SpriteRenderer playerRenderer;
	float playerRendererSizeX;
	float leftBorder;
	float rightBorder;
	float maxLeft;
	float maxRight;
	
	void Awake()
	{
		// Viewport x values 0 and 1 map to the left and right screen edges in world units, taken
		// from the main camera.
		leftBorder = Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).x;
		rightBorder = Camera.main.ViewportToWorldPoint(new Vector2(1, 0)).x;
		playerRendererSizeX = playerRenderer.bounds.size.x;
		// The borders are inset by half the player's width, so an object as wide as the player,
		// centred anywhere in maxLeft..maxRight, stays fully on screen.
		maxLeft = leftBorder + (playerRendererSizeX / 2);
		maxRight = rightBorder - (playerRendererSizeX / 2);
	}
	
	// Método que lança moedas

	public IEnumerator Lancar()
	{
		// This loop never ends on its own. It runs until stopped or until its object is disabled,
		// and it must be started with StartCoroutine.
		while(true)
		{
			yield return new WaitForSeconds(time);
			Launch();
		}
	}
	
	public void Launch()
	{
		float r = Random.Range(Mathf.Clamp(playerTrans.position.x - 1F, leftBorder + playerRendererSizeX, rightBorder - playerRendererSizeX),
		                       Mathf.Clamp(playerTrans.position.x + 1F, leftBorder + playerRendererSizeX, rightBorder - playerRendererSizeX));
		float spawn;

		// r is drawn within 1 unit of the player and only decides the side. At or left of the
		// player means a spawn on the left. For example, with x=0 and distanceRate=3 the spawn
		// falls in [-3, -2].
		if(r <= playerTrans.position.x)
		{
			spawn = Random.Range(Mathf.Clamp(playerTrans.position.x - distanceRate, maxLeft, maxRight), Mathf.Clamp(playerTrans.position.x - (distanceRate/1.5F), maxLeft, maxRight));
		}
		else
		{
			spawn = Random.Range(Mathf.Clamp(playerTrans.position.x + (distanceRate/1.5F), maxLeft, maxRight), Mathf.Clamp(playerTrans.position.x + distanceRate, maxLeft, maxRight));
		}

		float badSpawn = Random.Range(0F, 1F);

		// A roll at or above badSpawnRate gives one object, or a pushed prefabIII when the roll
		// reaches 0.96. A lower roll gives two objects.
		if(badSpawn >= badSpawnRate)
		{
			if(badSpawn >= 0.96F)
			{
				GameObject temp = Instantiate(prefabIII, new Vector2(Random.Range(maxLeft, maxRight - 1.5F), 5), Quaternion.identity) as GameObject;
				temp.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50F);
			}
			else
				Instantiate(prefab, new Vector2(spawn, 5), Quaternion.identity);
		}
		else
		{
			Instantiate(prefab, new Vector2(spawn, 5), Quaternion.identity);
			// Random.Range(-1, 1) on ints yields -1 or 0, and Mathf.Sign maps 0 to 1. The second
			// object therefore sits distanceRate to the left or right, between 7 and 8 units high.
			Instantiate(prefabII, new Vector2(spawn + distanceRate * Mathf.Sign(Random.Range(-1, 1)), 6F + Random.Range(1F, 2F)), Quaternion.identity);
		}
	}

	public void Celebration()
	{
		// Places five prefabIII objects evenly 1.25 apart, from x=-2.5 to 2.5, all at height 5.
		Instantiate(prefabIII, new Vector2(-2.5F, 5), Quaternion.identity);
		Instantiate(prefabIII, new Vector2(-1.25F, 5), Quaternion.identity);
		Instantiate(prefabIII, new Vector2(0F, 5), Quaternion.identity);
		Instantiate(prefabIII, new Vector2(1.25F, 5), Quaternion.identity);
		Instantiate(prefabIII, new Vector2(2.5F, 5), Quaternion.identity);
	}
}

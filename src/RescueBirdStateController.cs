/*
 * Queues released baby birds. Each frame in which no bird is attacking, it moves at most one of
 * them into attack state, in queue order. The first bird whose ChangeToAttackState returns true
 * leaves the queue, and a bird already queued is not added twice.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Welrinor;
public class RescueBirdStateController : WelrinorSingletonScene<RescueBirdStateController>
{
	// Use this for initialization
	void Start () {
		releasedBird = new List<BabyBirdController>();
	}

	private void Update()
	{

		if(!BabyBirdController.IsBirdAttacking && releasedBird.Count > 0)
		{
			for(int i = 0; i < releasedBird.Count; i ++)
			{
				if(releasedBird[i].ChangeToAttackState())
				{
					// Breaking right after RemoveAt limits this to one bird per frame and avoids
					// iterating over shifted indexes.
					releasedBird.RemoveAt(i);
					break;
				}
			}
		}
	}

	public void AddReleasedBird(BabyBirdController newBird)
	{
		if(!releasedBird.Contains(newBird))
			releasedBird.Add(newBird);
	}

	List<BabyBirdController> releasedBird;
}

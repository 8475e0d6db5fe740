/*
 * Stops the NavMeshAgent while a player, traffic or security collider is in this trigger, and
 * resumes it when such a collider leaves.
 */
using UnityEngine;
using UnityEngine.AI;


public class StopVehicle : MonoBehaviour {

	public NavMeshAgent agent;
	void Start () {
		
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "PlayerCar" || other.tag == "trafficVehicles" || other.tag == "security") {
			NavMeshStop ();
		}
	}
	private void OnTriggerStay(Collider other)
	{
		// Re-stopping on each physics step matters when several vehicles overlap: one leaving
		// resumes the agent, and a vehicle still inside stops it again.
		if (other.tag == "PlayerCar" || other.tag == "trafficVehicles" || other.tag == "security") {
			NavMeshStop ();
		}

	}
	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "PlayerCar" || other.tag == "trafficVehicles" || other.tag == "security") {
			NavMeshResume ();
		}
	}
	void NavMeshStop () {
		agent.Stop ();
	}

	void NavMeshResume () {
		agent.Resume ();
	}
}

// Stand-in for Unity's navigation (UnityEngine.AI): the agent only keeps whether it is stopped; no path finding.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public bool isStopped;
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}
}

using UnityEngine;
using UnityEngine.AI;

public class CivilianWalk : MonoBehaviour {

	public Transform moveTowards;
	Animation _animation;
	NavMeshAgent _navMeshAgent;
	bool hasArrived;

	// Use this for initialization
	void Start () {
	
		_animation = gameObject.GetComponent<Animation> ();
		_navMeshAgent = gameObject.GetComponent<NavMeshAgent> ();
		_animation.CrossFade ("Move_Walk225");
		_navMeshAgent.SetDestination (moveTowards.position);
	}

	// Update is called once per frame
	void Update () {

		// hasArrived makes this run once; disabling the object also stops Update.
		if (!_navMeshAgent.pathPending && _navMeshAgent.remainingDistance == 0 && !hasArrived) {
			hasArrived = true;
			GetComponent<Animation> ().CrossFade ("Idle_Combat_Base");
			gameObject.SetActive (false);
		}
	}
}

// Stand-in for hoMove, the waypoint mover the ducks carry (outside code): moves its object along
// direction at speed, each frame, until Stop() is called.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Vector3 direction = Vector3.right;
	public float speed;
	public bool stopped { get; private set; }

	void Update()
	{
		if (!stopped)
			transform.position += direction * (speed * Time.deltaTime);
	}

	public void Stop()
	{
		stopped = true;
	}
}

using UnityEngine;

/// <summary>
/// A block of the tower: a falling dog turns valid when its bottom reaches the top of its target
/// while overlapping it sideways, and then rests there. The base block is valid from the start.
/// </summary>
public class TowerBlock : MonoBehaviour
{
	public bool isValid;

	void Update()
	{
		DogPilot pilot = GetComponent<DogPilot>();
		if(isValid || pilot == null || !pilot.enabled || pilot.target == null)
			return;

		Transform target = pilot.target.transform;
		float top = target.position.y + target.localScale.y / 2f;
		float bottom = transform.position.y - transform.localScale.y / 2f;
		// Half a block of tolerance, so a block that has just gone past the top in a frame still
		// lands; a block further down has missed.
		bool reached = bottom <= top && bottom >= top - transform.localScale.y / 2f;
		bool overlapping = Mathf.Abs(transform.position.x - target.position.x) < (transform.localScale.x + target.localScale.x) / 2f;
		if(reached && overlapping)
		{
			isValid = true;
			transform.position = new Vector3(transform.position.x, top + transform.localScale.y / 2f, transform.position.z);
			Rigidbody body = GetComponent<Rigidbody>();
			body.useGravity = false;
			body.velocity = Vector3.zero;
		}
	}
}

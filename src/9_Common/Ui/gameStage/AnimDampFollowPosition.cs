/*
 * Eases an object after its parentTransform and forms a chain. In Awake each link registers itself
 * as the child of an AnimDampFollowPosition found on its parent and records its world offset.
 * Update SmoothDamps toward the parent's position plus that offset. SetLocalPosition moves one
 * link and can snap every link below it into place at once.
 */
using UnityEngine;

//ani 는 position은 적용 안됨...

//무작정 mover에 적용하면 포지션 이동이 안됨..
//오브젝트 계층구조는 root-follow-mover 이런 순으로 됨...
public class AnimDampFollowPosition : MonoBehaviour {
	public Transform parentTransform;
	public Transform transform;
	public float speed = 0.3f;
	
	/// <summary>
	/// Only one child slot exists; a second registrant replaces the first.
	/// </summary>
	private AnimDampFollowPosition child;
	
	private AnimDampFollowPosition parent;
	
	private Vector3 mInterval;
	private Vector3 mMoveVelocity;
	
	void Awake() {
		transform = base.transform;
		parent = parentTransform.GetComponent<AnimDampFollowPosition>();
		if (parent != null)
			parent.child = this;
		
		// The world-space offset is captured once and kept fixed afterwards.
		mInterval = transform.position - parentTransform.position;
		
		this.speed = mInterval.magnitude*100f;
		
		// Awake leaves speed at 0.05, so SmoothDamp uses a smoothing time of 0.05 seconds whatever
		// the inspector holds.
		this.speed = 0.05f;
	}
	
	public void SetLocalPosition(Vector3 pos, bool allChild) {
		transform.localPosition = pos;
		if (allChild) {
			// Walks down the chain in order, so each link snaps against a parent that has already
			// moved. Example: the root moves to y=10 and each offset is -1, giving 9, then 8.
			for (AnimDampFollowPosition child = this.child; child != null; child = child.child) {
				child.SetMoveImmdiate();
			}
		}
	}
	
	private void SetMoveImmdiate() {
		transform.position = parentTransform.position + mInterval;
	}
	
	void Update() {
		transform.position = Vector3.SmoothDamp(transform.position
		                                        , parentTransform.position + mInterval
		                                        , ref mMoveVelocity
		                                        , speed);
	}
}

/*
 * Drifts a decorative cloud horizontally forever. Each pass picks a random height and speed, moves
 * from one side of a band to the other, and then starts a new pass. The first pass after enabling
 * starts anywhere inside the band, and later passes start at its edge.
 */
using System.Collections;
using UnityEngine;

public class DecoCloudMove : MonoBehaviour {
	FSM mFsm = new FSM();

	public float speedMix = 1f, speedMax = 3f;
	public float yPosMin = -4f, yPosMax = 9f;
	float mSpeed = 1f;
	public DirectionType direction;

	bool mFirst = false;
	Vector3 mStartPos, mEndPos;

	// Use this for initialization
	public void OnEnable () {
		mFirst = true;
		In_SimpleMove();
	}

	void In_SimpleMove() {
		mFsm.ChangeState(State.PLAY, ()=>StopAllCoroutines() );
		StartCoroutine( Co_SimpleMove() );
	}

	IEnumerator Co_SimpleMove() {
		SetRandomPosition_Start_End();
		SetRandomSpeed();

		transform.localPosition = mStartPos;

		while(true) {
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, mEndPos, Time.deltaTime * mSpeed );
			if(transform.localPosition == mEndPos )
				break;
			yield return null;
		}

		mFirst = false;
		In_SimpleMove();
	}

	void SetRandomPosition_Start_End() {
		float startX = 0f;
		// The band extends 3 units past the camera's sizeX. With sizeX 5, a Left cloud travels
		// from x 8 to -8, and a right-moving cloud travels from -8 to 8.
		float barrier = PGameCam.Ins.cameraScissor.sizeX + 3f;
		if(mFirst ) {
			startX = Random.Range( -barrier, barrier );
		} else {
			startX = PGameCam.Ins.cameraScissor.sizeX + 3f;
		}
		mStartPos = new Vector3(startX, Random.Range(yPosMin, yPosMax), 0f );
		mEndPos = mStartPos;
		if( direction == DirectionType.Left ) {
			mEndPos.x = -barrier;
		} else {
			mStartPos.x = -startX;
			mEndPos.x = barrier;
		}

	}

	void SetRandomSpeed() {
		mSpeed = Random.Range(speedMix, speedMax);
	}





}

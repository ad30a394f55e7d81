/*
 * Groups animations by the direct children of this object. Initlize, which must run before any
 * other call, maps each child's name to the child, to all PAnim components under it including
 * inactive ones, and to the longest totalTime among them. Play activates the named child and
 * starts each of its animations, Stop stops them, and GetLength returns the cached length.
 */
using UnityEngine; 
using System.Collections.Generic; 

public class PAnimRoot : MonoBehaviour {
	// Data
	private Dictionary<string, GameObject> mDicGameObject;     
	private Dictionary<string, List<PAnim>> mDicAnim; 
	private Dictionary<string, float> mDicAnimLength;     
	private bool mInitlized = false; 
	
	public void Initlize() { 
		mDicAnim = new Dictionary<string, List<PAnim>>(); 
		mDicAnimLength = new Dictionary<string, float>(); 
		mDicGameObject = new Dictionary<string,GameObject>(); 

		for (int i = 0; i < transform.childCount; i++) { 
			var child = transform.GetChild(i); 
			// Dictionary.Add throws ArgumentException when two children share a name.
			mDicGameObject.Add(child.name,child.gameObject);  
			var anims = new List<PAnim>(child.GetComponentsInChildren<PAnim>(true)); 
			mDicAnim.Add(child.name, anims);
			mDicAnimLength.Add(child.name, CalAnimationTime(anims)); 
		} 
	} 

	public bool Has(string _name){
		return mDicAnim.ContainsKey (_name);
	}

	private float CalAnimationTime(List<PAnim> _item) { 
		float l = 0; 
		for (var j = 0; j < _item.Count; j++) { 
			var anim = _item[j];
			// Example: totals of 0.3 and 0.8 give 0.8; a child with no animations gives 0.
			if(anim.totalTime > l){
				l = anim.totalTime;
			}
		} 
		return l; 
	} 

	public void Play(string _name) { 
		List<PAnim> anims = mDicAnim[_name]; 
		var go = mDicGameObject[_name]; 
		go.SetActive(true);
		for (int i = 0; i < anims.Count; i++) { 
			anims[i].Play();
		} 
	} 

	public void Stop(string _name) { 
		List<PAnim> anims = mDicAnim[_name]; 
		for (int i = 0; i < anims.Count; i++) { 
			anims[i].Stop();
		} 
	} 

	public float GetLength(string _name) { 
		return mDicAnimLength[_name]; 
	} 

}

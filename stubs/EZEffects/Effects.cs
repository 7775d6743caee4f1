// Stand-in for the EZEffects package (a bought effects asset, not served): pooled clones of a template,
// shown in turn at a position, facing a direction.
using System.Collections.Generic;
using UnityEngine;

namespace EZEffects
{
	//------------------------------------------------------------
	public class EffectPool : ScriptableObject
	{
		public GameObject Template;
		public int PoolSize = 4;

		List<GameObject> mPool;
		int mNextIndex = 0;

		//------------------------------------------------------------
		public void SetupPool()
		{
			if(mPool != null) return;
			mPool = new List<GameObject>();
			for(int i = 0; i < PoolSize; i++)
			{
				GameObject go = Object.Instantiate(Template) as GameObject;
				go.SetActive(false);
				mPool.Add(go);
			}
		}

		//------------------------------------------------------------
		protected void show(Vector3 position, Vector3 direction, Transform parent)
		{
			GameObject go = mPool[mNextIndex];
			mNextIndex = (mNextIndex + 1) % mPool.Count;
			go.transform.parent = parent;
			go.transform.position = position;
			go.transform.forward = direction;
			go.SetActive(true);
		}
	}

	//------------------------------------------------------------
	public class EffectMuzzleFlash : EffectPool
	{
		//------------------------------------------------------------
		public void ShowMuzzleEffect(Transform muzzle, bool attachToMuzzle, AudioSource audioSource)
		{
			show(muzzle.position, muzzle.forward, attachToMuzzle ? muzzle : null);
		}
	}

	//------------------------------------------------------------
	public class EffectImpact : EffectPool
	{
		//------------------------------------------------------------
		public void ShowImpactEffect(Vector3 position, Vector3 direction)
		{
			show(position, direction, null);
		}
	}
}

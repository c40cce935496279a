/*
 * Holds the cached Player layer index and small extensions for particle emission, Vector3/array
 * conversion and NaN checks.
 */
using UnityEngine;

	public static class Extensions {


	public static int playerLayer;

	/// <summary>
	/// Until OnStart runs, playerLayer keeps its default of 0.
	/// </summary>
	public static void OnStart(){
		playerLayer = LayerMask.NameToLayer ("Player");
	}

		
	public static void SetEmission(this ParticleSystem ps, bool b)
		{
			var emission = ps.emission;
			emission.enabled = b;
		}


	public static float[] GetXYZ(this Vector3 v){
		float[] temp = new float[3];

		temp [0] = v.x;
		temp [1] = v.y;
		temp [2] = v.z;

		return temp;
	}

	/// <summary>
	/// Reverse of GetXYZ; playerPos needs at least three elements.
	/// </summary>
	public static Vector3 GetVector3(this Vector3 v, float[] playerPos){
		v.x = playerPos [0];
		v.y = playerPos [1];
		v.z = playerPos [2];

		return v;
	}

	/// <summary>
	/// True if any single component is NaN.
	/// </summary>
	public static bool IsNaN(this Vector3 v){
		bool tempt = false;
		if (float.IsNaN (v.x) || float.IsNaN (v.y) || float.IsNaN (v.z)) {
			tempt = true;
		}
		return tempt;
	}



	} 

namespace AstroPirates {
	public static class Maths{
		/// <summary>
		/// The signed shortest turn from angle a to angle b, in radians, in (-PI, PI].
		/// </summary>
		public static float AngleDiff(float a, float b){
			float diff = (b - a) % (2 * UnityEngine.Mathf.PI);
			if(diff <= -UnityEngine.Mathf.PI)
				diff += 2 * UnityEngine.Mathf.PI;
			else if(diff > UnityEngine.Mathf.PI)
				diff -= 2 * UnityEngine.Mathf.PI;
			return diff;
		}
	}
}

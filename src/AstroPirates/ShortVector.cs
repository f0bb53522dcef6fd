namespace AstroPirates {
	public static class ShortVector{
		/// <summary>
		/// Packs three coordinates in the short range into one key, 16 bits each.
		/// </summary>
		public static long ToLong(int x, int y, int z){
			return ((long)(ushort)x << 32) | ((long)(ushort)y << 16) | (ushort)z;
		}
	}
}

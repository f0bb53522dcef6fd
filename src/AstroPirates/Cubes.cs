namespace AstroPirates {
	/// <summary>
	/// One 16x16x16 chunk of cell values; 0 is an empty cell.
	/// </summary>
	public class Cubes{
		short[,,] _cells = new short[16, 16, 16];
		
		public short Read(int x, int y, int z){
			return _cells[x, y, z];
		}
		
		public void Write(int x, int y, int z, short value){
			_cells[x, y, z] = value;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace AstroPirates {
	/// <summary>
	/// This class stores a map of Cubes chunks keyed by their chunk coordinates. Each chunk is 16x16x16.
	/// </summary>
	public class BlockMap{
		Dictionary<long, Cubes> chunks;
		
		public BlockMap(){
			chunks = new Dictionary<long, Cubes>();
		}

		public void Set(int x, int y, int z, Cubes cubes){
			long key = ShortVector.ToLong(x,y,z);
			// Removing first lets Set replace an existing chunk; Add alone would throw on a
			// duplicate key.
			chunks.Remove(key);
			chunks.Add(key, cubes);
		}
		
		public Cubes Get(int x, int y, int z){
			long key = ShortVector.ToLong(x,y,z);
			
			Cubes cubes;
			// A missing chunk leaves cubes null, so callers get null.
			chunks.TryGetValue(key, out cubes);
			
			return cubes;
		}
		
		/// <summary>
		/// Sets the block.
		/// </summary>
		/// <param name='x'>
		/// The PLAYER-SCALE x-coordinate of the cube
		/// </param>
		/// <param name='y'>
		/// The PLAYER-SCALE y-coordinate of the cube
		/// </param>
		/// <param name='z'>
		/// The PLAYER-SCALE z-coordinate of the cube
		/// </param>
		public void SetBlock(int x, int y, int z, short value){
			// Shifting by 4 floors the division by 16 and & 15 picks the cell, so x = 37 maps to
			// chunk 2, cell 5, and x = -1 to chunk -1, cell 15.
			int cx = x >> 4; int cy = y >> 4; int cz = z >> 4;
			
			Cubes cubes = Get(cx, cy, cz);
			// Writes into a chunk that is not loaded are dropped without any error.
			if(cubes != null){
				cubes.Write(x & 15, y & 15, z & 15, value);
			}
		}
		
		/// <summary>
		/// Gets the block.
		/// </summary>
		/// <returns>
		/// The block.
		/// </returns>
		/// <param name='x'>
		/// The PLAYER-SCALE x-coordinate
		/// </param>
		/// <param name='y'>
		/// The PLAYER-SCALE y-coordinate
		/// </param>
		/// <param name='z'>
		/// The PLAYER-SCALE z-coordinate
		/// </param>
		public short GetBlock(int x, int y, int z){
			int cx = x >> 4; int cy = y >> 4; int cz = z >> 4;
			
			Cubes cubes = Get(cx, cy, cz);
			// A missing chunk reads as 0.
			return cubes == null ? (short)0 : cubes.Read(x & 15, y & 15, z & 15);
		}
	}
}

/*
 * Saves and loads one Cubes chunk as a single version byte followed by 4096 cell bytes, with x
 * outermost and z innermost. Writing goes through WriteCubes, which opens the file and passes a
 * BinaryWriter to a WriteFunction delegate such as WriteCubesV1. Reading opens the file, checks
 * the version byte and passes the reader to ReadCubesV1. Failures are logged, or shown through
 * CubeEditor.SetText when writing, and the caller gets false instead of an exception.
 */
using AstroPirates;
using System;
using System.IO;

namespace AstroPirates {
	/// <summary>
	/// This class has static methods and fields for exportation and
	/// importation of single Cubes chunks.
	/// </summary>
	public static class CubeIO{
		public const byte V1Byte = 1;
		
		public delegate bool WriteFunction(Cubes cubes, BinaryWriter writer);
		
		public static bool WriteCubesV1(Cubes cubes, BinaryWriter writer){
			try{
				writer.Write(V1Byte);
				for(int x = 0; x < 16; ++x){
					for(int y = 0; y < 16; ++y){
						for(int z = 0; z < 16; ++z){
							// The cast keeps only the low 8 bits of each short cell, so a value of
							// 300 is saved as 44.
							writer.Write((byte)cubes.Read(x,y,z));
						}
					}
				}
				return true;
			}
			catch(System.Exception e){
				UnityEngine.Debug.LogException(e);
			}
			return false;
		}

		public static bool WriteCubes(Cubes cubes, string path, WriteFunction writeFunction){
			// this method is a thin-wrapper to easily-abstract the try/catch/finally block
			// needed to properly invoke the WriteFunction delegate passed into this function
			BinaryWriter writer = null;
			try{
				writer = new BinaryWriter(new FileStream(path, FileMode.Create));
				bool result = writeFunction(cubes, writer);
				writer.Close();
				return result;
			}
			catch(System.Exception e){
				CubeEditor.SetText("This exception happened: " + e.Message);
			}
			finally{
				// This runs when an exception skipped the Close call inside the try block, so the
				// file handle is still released.
				if(writer != null)
					writer.Close();
			}
			return false;
		}
		
		public static bool WriteCubesV1ToPath(Cubes cubes, string path){
			return WriteCubes(cubes, path, new WriteFunction(WriteCubesV1));
		}
		
		public static bool ReadCubes(Cubes cubes, BinaryReader reader){
			try{
				// On an empty file Read returns -1, which the cast turns into 255, so it is
				// reported as an unknown version.
				var version = (byte) reader.Read();
				if(version == V1Byte){
					return ReadCubesV1(cubes, reader);
				}
				throw new System.Exception("Unknown version: " + version);
			}
			catch(System.Exception e){
				UnityEngine.Debug.LogException(e);
			}
			return false;
		}
		public static bool ReadCubes(Cubes cubes, string path){
			BinaryReader reader = null;
			try{
				reader = new BinaryReader(new FileStream(path, FileMode.Open));
				return ReadCubes(cubes, reader);
			}
			catch(System.Exception e){
				UnityEngine.Debug.LogException(e);
			}
			finally{
				if(reader != null)
					reader.Close();
			}
			return false;
		}
		
		/// <summary>
		/// The caller must already have consumed the version byte. A file with fewer than 4096 cell
		/// bytes makes ReadByte throw; through ReadCubes that becomes false, and cells read before
		/// the failure stay written.
		/// </summary>
		public static bool ReadCubesV1(Cubes cubes, BinaryReader reader){
			for(int x = 0; x < 16; ++x){
				for(int y = 0; y < 16; ++y){
					for(int z = 0; z < 16; ++z){
						cubes.Write(x, y, z, reader.ReadByte());
					}
				}
			}
			return true;
		}
	}
}

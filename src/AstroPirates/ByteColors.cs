/*
 * Keeps a 256-slot palette of Unity colors addressed by byte index, all black until set, and
 * tracks the highest index ever written through the indexer. Slot 255 is the wild color, and
 * GenerateBasicColors fills slots 1 to 9 with fixed colors and leaves slot 0 black.
 */
using UnityEngine;

namespace AstroPirates {
	public class ByteColors{
		public const int WildColorIndex = 255;
		
		Color[] _colors;
		
		public ByteColors(){
			_colors = new Color[256];
			for(int i = 0; i < _colors.Length; ++i){
				_colors[i] = Color.black;
			}
		}
		
		public Color this[int index] {
			get {
				return _colors[index];
			}
			set {
				// HighColorIndex only ever grows, so setting WildColor or calling
				// GenerateBasicColors raises it to 255 even if slots 10 to 254 were never set.
				if(index > HighColorIndex)
					HighColorIndex = index;
				_colors[index] = value;
			}
		}

		public int HighColorIndex { get; private set; }
		
		public Color WildColor {
			get {
				return this[WildColorIndex];
			}
			set {
				this[WildColorIndex] = value;
			}
		}

		public void GenerateBasicColors(){
			int colorIndex = 1;
			{
				this[colorIndex++] = Color.white;
				this[colorIndex++] = Color.grey;
				this[colorIndex++] = Color.black;
				this[colorIndex++] = Color.red;
				this[colorIndex++] = Color.green;
				this[colorIndex++] = Color.blue;
				this[colorIndex++] = Color.yellow;
				this[colorIndex++] = Color.cyan;
				this[colorIndex++] = new Color(0.5f, 0.25f, 0);
				this[WildColorIndex] = new Color(1, 0, 1);
			}
		}
	}
}

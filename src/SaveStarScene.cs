/// <summary>
/// Holds 100 level block states, each set to -1 on construction.
/// </summary>
public class SaveStarScene {
		//关卡方块的状态
		public int[] ArrStarsType = new int[100];
		public SaveStarScene() {
			for (int i = 0, end = ArrStarsType.Length; i < end; i++) {
				ArrStarsType[i] = -1;
			}
		}
	}

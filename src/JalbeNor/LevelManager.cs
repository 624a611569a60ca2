using UnityEngine;
using System.Collections.Generic;

namespace JalbeNor {
	/// <summary>
	/// Saved progress (current group and level, unlocked groups and levels, stars) and the level
	/// select screen: group pages, or the levels of the chosen group page by page.
	/// </summary>
	public class LevelManager : MonoBehaviour {
		public enum Mode { ShowGroups, ShowLevels }

		public static LevelManager instance;

		public static string CURRENT_GROUP_LEVEL_TAG = "CurrentGroupLevel";
		private static string CURRENT_LEVEL_TAG = "CurrentLevel";
		private static string LAST_UNLOCKED_LEVEL_TAG = "LastUnlockedLevel";
		private static string STARS_TAG = "Stars";
		private static string RETURNED_FROM_GAME_TAG = "ReturnedFromGame";
		// Levels a group has before its Group button has stored its count (15 a group, as in
		// LevelEditor).
		private const int DEFAULT_LEVELS_COUNT = 15;

		public Mode mode = Mode.ShowGroups;
		public List<GroupPage> groupPages = new List<GroupPage>();
		public float groupPagesSpeed = 5f;
		public int levelsPerPage = 10;
		public string gameSceneName = "Game";
		public int currentPage = 1;
		public int countPages = 1;
		public int levelsCount;
		public int lastUnlockedLevel = 1;

		private List<Vector3> pageStarts = new List<Vector3>();
		private int shownPage = 1;

		private static string GroupKey(string tag, int group) {
			return tag + "_Group_" + group.ToString();
		}

		public static int GetCurrentGroup() {
			return QualatraTools.PlayerPrefs.GetInt(CURRENT_GROUP_LEVEL_TAG, 1);
		}

		public static void SetCurrentGroup(int group) {
			QualatraTools.PlayerPrefs.SetInt(CURRENT_GROUP_LEVEL_TAG, group);
		}

		// One current level, whatever the group: callers set it before or after the group.
		public static int GetCurrentLevelInCurrentGroup() {
			return QualatraTools.PlayerPrefs.GetInt(CURRENT_LEVEL_TAG, 1);
		}

		public static void SetCurrentLevelInCurrentGroup(int level) {
			QualatraTools.PlayerPrefs.SetInt(CURRENT_LEVEL_TAG, level);
		}

		public static int GetLevelsCountInGroup(int group) {
			return QualatraTools.PlayerPrefs.GetInt(GroupKey(Group.LEVELS_COUNT_TAG, group), DEFAULT_LEVELS_COUNT);
		}

		public static bool IsUnlockedGroup(int group) {
			return QualatraTools.PlayerPrefs.GetBool(GroupKey(Group.IS_UNLOCKED_TAG, group), group == 1);
		}

		public static void UnlockGroup(int group) {
			QualatraTools.PlayerPrefs.SetBool(GroupKey(Group.IS_UNLOCKED_TAG, group), true);
		}

		public static bool IsGroupCoomingSoon(int group) {
			return QualatraTools.PlayerPrefs.GetBool(GroupKey(Group.IS_COMING_SOON_TAG, group));
		}

		// Level 1 is open from the start; levelsCount+1 marks a completed group.
		public static int GetLastUnlockedLevelInGroup(int group) {
			return QualatraTools.PlayerPrefs.GetInt(GroupKey(LAST_UNLOCKED_LEVEL_TAG, group), 1);
		}

		// Never locks again: a lower level than the last unlocked one changes nothing.
		public static void UnlockNextLevelInGroup(int group, int level) {
			if (level > GetLastUnlockedLevelInGroup(group)) {
				QualatraTools.PlayerPrefs.SetInt(GroupKey(LAST_UNLOCKED_LEVEL_TAG, group), level);
			}
		}

		public static int GetStars(int group, int level) {
			return QualatraTools.PlayerPrefs.GetInt(GroupKey(STARS_TAG, group) + "_Level_" + level.ToString(), 0);
		}

		public static void SetStars(int group, int level, int stars) {
			QualatraTools.PlayerPrefs.SetInt(GroupKey(STARS_TAG, group) + "_Level_" + level.ToString(), stars);
		}

		public static void SetReturnedFromGame(bool returned) {
			QualatraTools.PlayerPrefs.SetBool(RETURNED_FROM_GAME_TAG, returned);
		}

		void Awake() {
			instance = this;
		}

		void Start() {
			foreach (GroupPage page in groupPages) {
				pageStarts.Add(page.transform.position);
			}
			// Back from a game (menu button): the current group's levels, on the current level's page.
			if (QualatraTools.PlayerPrefs.GetBool(RETURNED_FROM_GAME_TAG)) {
				SetReturnedFromGame(false);
				int group = GetCurrentGroup();
				levelsCount = GetLevelsCountInGroup(group);
				lastUnlockedLevel = GetLastUnlockedLevelInGroup(group);
				countPages = (int)Mathf.Ceil(levelsCount / (float)levelsPerPage);
				currentPage = Mathf.Clamp((GetCurrentLevelInCurrentGroup() - 1) / levelsPerPage + 1, 1, countPages);
				EnableGroupShowing(false);
			} else {
				currentPage = 1;
				countPages = groupPages.Count;
				EnableGroupShowing(true);
			}
		}

		/// <summary>
		/// True shows the group pages (their Group buttons take taps); false hides them for the
		/// levels of the current group.
		/// </summary>
		public void EnableGroupShowing(bool show) {
			mode = show ? Mode.ShowGroups : Mode.ShowLevels;
			foreach (GroupPage page in groupPages) {
				page.gameObject.SetActive(show);
			}
		}

		void Update() {
			// A new page slides every group page by the offset between page 1 and that page's
			// start positions, so the chosen page ends where page 1 started.
			if (mode == Mode.ShowGroups && currentPage != shownPage && pageStarts.Count > 0) {
				shownPage = currentPage;
				Vector3 shift = pageStarts[Mathf.Clamp(currentPage, 1, pageStarts.Count) - 1] - pageStarts[0];
				for (int i = 0; i < groupPages.Count; i++) {
					groupPages[i].targetPos = pageStarts[i] - shift;
				}
			}
		}

		void OnGUI() {
			GUILayout.BeginVertical();
			if (mode == Mode.ShowLevels) {
				int group = GetCurrentGroup();
				GUILayout.Label("Group " + group.ToString());
				int last = Mathf.Min(currentPage * levelsPerPage, levelsCount);
				for (int level = (currentPage - 1) * levelsPerPage + 1; level <= last; level++) {
					GUILayout.BeginHorizontal();
					if (level > lastUnlockedLevel) {
						GUILayout.Label(level.ToString() + " locked");
					} else {
						if (GUILayout.Button(level.ToString())) {
							SetCurrentLevelInCurrentGroup(level);
							Application.LoadLevel(gameSceneName);
						}
						GUILayout.Label(GetStars(group, level).ToString() + " stars");
					}
					GUILayout.EndHorizontal();
				}
			}
			GUILayout.BeginHorizontal();
			if (currentPage > 1 && GUILayout.Button("<")) {
				currentPage--;
			}
			if (currentPage < countPages && GUILayout.Button(">")) {
				currentPage++;
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
	}
}

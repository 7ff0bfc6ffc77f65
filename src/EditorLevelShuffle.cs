/*
 * Randomly permutes levels 101 to 1500 among themselves in batches of 50. Both each level's text
 * file and its GameLevelsConfig.csv row are swapped, while dragon double boss levels stay in
 * place. Awake must run before Start because it makes the static paths absolute. Each FixIt call
 * reads the CSV and the batch's level files, maps each level to a shuffled source, and then
 * replaces rows and files. When isDryRun is set, the work is limited to logging.
 */
using Welrinor;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class EditorLevelShuffle : MonoBehaviour {
    public bool isDryRun = true;
    private static string FOLDER = "/Bubble Shooter Original/Resources/MapData/";
    private static string CONFIG_FILE = FOLDER + "GameLevelsConfig.csv";
    private static string LEVEL_FILE_PRE = FOLDER + "Levels/config_level_data_{0}.txt";

    private int minLevel = 101;
    private int maxLevel = 1500;
    private int batchSize = 50;

    private void Awake() {
        // The field initialisers hold project-relative paths. CONFIG_FILE and LEVEL_FILE_PRE are
        // rebuilt here because they were concatenated from the old FOLDER value.
        FOLDER = Application.dataPath + "/Bubble Shooter Original/Resources/MapData/";
        CONFIG_FILE = FOLDER + "GameLevelsConfig.csv";
        LEVEL_FILE_PRE = FOLDER + "Levels/config_level_data_{0}.txt";
    }

    private void Start() {
        for (int start = minLevel; start <= maxLevel;) {
            // Batches run 101-150, 151-200 and so on up to 1451-1500. A batch holding a single
            // level is skipped by the start < end check.
            int end = Mathf.Min(start + batchSize - 1, maxLevel);
            if (start < end) {
                FixIt(start, end);
            }

            start = end + 1;
        }

        Debug.LogWarning("---- Done -----");
    }

    private int GetLevel(string line) {
        try {
            // Reads the first comma-separated field as the level number. A header, blank or
            // non-numeric row yields 0, which FixIt's level > 0 check then ignores.
            return int.Parse(line.Split(",".ToCharArray())[0]);
        } catch (System.Exception) {
            Debug.LogWarning("Cannot find level: " + line);
            return 0;
        }
    }

    private void FixIt(int start, int end) {
        List<int> unshuffledLevel = new List<int>();
        for (int level = start; level <= end; level++) {
            if (level > 0 && !GlobalData.IsDragonDoubleBossLevel(level)) {
                unshuffledLevel.Add(level);
            }
        }

        List<int> shuffledLevel = new List<int>(unshuffledLevel);
        shuffledLevel.Shuffle();
        Debug.LogWarning("Shuffling [" + start + " , " + end + "]  = " + unshuffledLevel.ToWelrinorString());

        // Example: unshuffled [101, 102, 103] and shuffled [103, 101, 102] map 101 to 103, 102 to
        // 101 and 103 to 102.
        Dictionary<int, int> levelShuffleMap = new Dictionary<int, int>();
        for (int i = 0; i < unshuffledLevel.Count; i++) {
            levelShuffleMap[unshuffledLevel[i]] = shuffledLevel[i];
        }

        Debug.LogWarning(levelShuffleMap.ToWelrinorString());

        string[] configLines = File.ReadAllLines(CONFIG_FILE);
        Dictionary<int, string> existingConfig = new Dictionary<int, string>();
        // Starts at 1 to skip the CSV header. A later row for the same level replaces an earlier
        // one.
        for (int i = 1; i < configLines.Length; i++) {
            existingConfig[GetLevel(configLines[i])] = configLines[i];
        }

        Dictionary<int, string> levels = new Dictionary<int, string>();
        // All level texts of the batch are read before any write. Each copy therefore takes a
        // source's original content, even if that source's file was overwritten earlier in the
        // loop.
        for (int level = start; level <= end; level++) {
            levels.Add(level, File.ReadAllText(string.Format(LEVEL_FILE_PRE, level)));
        }

        string[] newConfigLines = (configLines.Clone() as string[]);

        for (int i = 1; i < newConfigLines.Length; i++) {
            // start with level number but not the first
            int level = GetLevel(newConfigLines[i]);
            if (level > 0 && start <= level && level <= end && !GlobalData.IsDragonDoubleBossLevel(level)) // only work with shuffled level file
            {
                Debug.Log(" [" + level + "] Processing level: " + newConfigLines[i]);
                if (!levelShuffleMap.ContainsKey(level)) {
                    Debug.LogError("Cannot find level in levelShuffleMap: " + level);
                }

                int levelToReplace = levelShuffleMap[level];

                // no need to replace
                if (levelToReplace == level) {
                    continue;
                }

                Debug.Log("Replacing Level [" + level + "] with [" + levelToReplace + "]");

                // get config_level_define_index of the sourceLevel
                if (!existingConfig.ContainsKey(levelToReplace)) {
                    Debug.LogError("Cannot find level in existing config: " + levelToReplace);
                }

                newConfigLines[i] = existingConfig[levelToReplace];

                // source must start with sourceLevel
                if (!newConfigLines[i].StartsWith(levelToReplace.ToString())) {
                    Debug.LogError("Newline = " + newConfigLines[i] + " must start with : " + levelToReplace);
                }

                // Change to desiredLevel level
                newConfigLines[i] = level + newConfigLines[i].Substring(levelToReplace.ToString().Length);

                // Copy the source's content to the desired levell
                if (!isDryRun) {
                    File.WriteAllText(string.Format(LEVEL_FILE_PRE, level), levels[levelToReplace]);
                }
            }
        }

        if (!isDryRun) {
            // Written once per batch, so the next batch's FixIt reads the already updated config.
            File.WriteAllLines(CONFIG_FILE, newConfigLines);
        }
    }
}

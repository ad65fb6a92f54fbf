/*
 * Stores player progress as one SaveFileV1 object through FileIO, under the file name from
 * GameConstants. SaveProgress packs its arguments into that object, LoadProgress unpacks a stored
 * file into the ref parameters or fills in defaults, and DeleteProgress removes the file.
 */
using UnityEngine;

public static class SaveManager
{
    private static FileIO<SaveFileV1> _fileV1 = new FileIO<SaveFileV1>(GameConstants.SaveFileName);

    /// <summary>
    /// Marked Serializable so that its public fields can be serialized.
    /// </summary>
    [System.Serializable]
    private class SaveFileV1
    {
        public bool introDone;
        public int[] introChoices;
        public int totalStars;
        public int[] stars;
        public int totalTrophies;
        public bool[] trophies;

        public SaveFileV1(bool introDone, int[] introChoices, int totalStars, int[] stars, int totalTrophies, bool[] trophies)
        {
            this.totalStars = totalStars;
            this.stars = stars;

            this.introDone = introDone;
            this.introChoices = introChoices;

            this.totalTrophies = totalTrophies;
            this.trophies = trophies;
        }
    }

    public static void SaveProgress(bool introDone, int[] introChoices, int totalStars, int[] stars, int totalTrophies, bool[] trophies)
    {
        SaveFileV1 data = new SaveFileV1(introDone, introChoices, totalStars, stars, totalTrophies, trophies);
        _fileV1.SaveFile(data);
    }

    public static void LoadProgress(ref bool introDone, ref int[] introChoices, ref int totalStars, ref int[] stars, ref int totalTrophies, ref bool[] trophies)
    {
        SaveFileV1 data = _fileV1.LoadFile();
        if (data != null)
        {
            introDone = data.introDone;
            // Arrays are handed out as stored, so their lengths are those of the saved file, not
            // the current level count.
            introChoices = data.introChoices;
            totalStars = data.totalStars;
            stars = data.stars;
            totalTrophies = data.totalTrophies;
            trophies = data.trophies;
        }
        else
        {
            // Defaults apply when LoadFile returns null.
            introDone = false;
            introChoices = new int[0];
            totalTrophies = 0;
            trophies = new bool[GameConstants.NumSpecialTrophies] { false, false, false, false };
            totalStars = 0;
            // One star slot per level; this reads LevelLoader.LevelCount, so a LevelLoader must
            // already exist.
            stars = new int[LevelLoader.LevelCount];
            Debug.Log("reset");
        }
    }

    public static void DeleteProgress()
    {
        _fileV1.DeleteFile();
    }
}

using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

//Class responsible for saving the player name and information
namespace spread_love
{
    /// <summary>
    /// One saved result; public properties with setters are what XmlSerializer needs to round-trip
    /// it.
    /// </summary>
    public class Score
    {
        public string PlayerName { get; set; }
        public double Time { get; set; }
    }

    /// <summary>
    /// Keeps every score sorted by Time, highest first, plus a copy of the first five.
    /// </summary>
    internal class ScoreManager
    {
        //Set the file path for where the scores are saved in the program
        private static string _fileName = "scores.xml";
        public List<Score> Highscores { get; private set; }
        public List<Score> Scores { get; private set; }

        /// <summary>
        /// Starts with no scores, used when there is no saved file yet.
        /// </summary>
        public ScoreManager() : this(new List<Score>()) {}

        //Make so that the scores change when the player gets a new highscore
        public ScoreManager(List<Score> scores)
        {
            Scores = scores;
            UpdateHighscores();
        }

        //Method that adds the scores and changes the highscore list
        public void Add(Score score)
        {
            Scores.Add(score);
            // Re-sorting after each add keeps Highscores as the top five by Time.
            Scores = Scores.OrderByDescending(c => c.Time).ToList();
            UpdateHighscores();
        }

        /// <summary>
        /// Returns an empty manager when the file is absent; a file that fails to deserialize
        /// throws to the caller.
        /// </summary>
        public static ScoreManager Load()
        {
            if (!File.Exists(_fileName))
                return new ScoreManager();

            //Load the highscores from the file
            using (var stream = new StreamReader(new FileStream(_fileName, FileMode.Open)))
            {
                var serializer = new XmlSerializer(typeof(List<Score>));
                var result = (List<Score>)serializer.Deserialize(stream);

                return new ScoreManager(result);
            }
        }

        public void UpdateHighscores()
        {
            //Make sure that there are only five highscores saved
            Highscores = Scores.Take(5).ToList();
        }

        //Write to the file, the new and updated scores
        public static void Save(ScoreManager scoreManager)
        {
            // FileMode.Create truncates any existing file, so the whole list is rewritten each
            // save.
            using (var stream = new StreamWriter(new FileStream(_fileName, FileMode.Create)))
            {
                var serializer = new XmlSerializer(typeof(List<Score>));
                // All scores are written, not just the top five, so older entries survive reloads.
                serializer.Serialize(stream, scoreManager.Scores);
            }
        }
    }
}

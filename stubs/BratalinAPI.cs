// Stand-in for the online highscore service: a behaviour in the scene that keeps the table in the
// file that HIGHSCORES_FILE names, else Highscores.txt in the working folder. It answers on a later
// frame, as a server would; a file that can't be read or written is a failure.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

namespace _Authentication.Scripts
{
    public class HighScore
    {
        public HighScore(string user, int score, int timesParked)
        {
            User = user;
            Score = score;
            TimesParked = timesParked;
        }

        public string User { get; private set; }
        public int Score { get; private set; }
        public int TimesParked { get; private set; }
    }

    public class BratalinAPI : MonoBehaviour
    {
        public static BratalinAPI I { get; private set; }

        public event Action<HighScore[]> GetHighscoresSuccess;
        public event Action<Exception> GetHighscoresFail;

        static string FilePath { get { return Environment.GetEnvironmentVariable("HIGHSCORES_FILE") ?? "Highscores.txt"; } }

        void Awake() { I = this; }

        public bool IsValidFieldString(string value) { return value.All(char.IsLetterOrDigit); }

        public void PostHighscores(HighScore score, Action onSuccess, Action<Exception> onFail)
        {
            StartCoroutine(CR_Answer(() =>
            {
                File.AppendAllLines(FilePath, new[] { score.User + "\t" + score.Score + "\t" + score.TimesParked });
                return null;
            }, scores => onSuccess?.Invoke(), onFail));
        }

        public void GetHighscores(int count, Action<HighScore[]> onSuccess, Action<Exception> onFail)
        {
            StartCoroutine(CR_Answer(() => (File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
                .Select(l => l.Split('\t')).Select(f => new HighScore(f[0], int.Parse(f[1]), int.Parse(f[2])))
                .OrderByDescending(h => h.Score).Take(count).ToArray(),
                scores =>
                {
                    onSuccess?.Invoke(scores);
                    GetHighscoresSuccess?.Invoke(scores);
                },
                exc =>
                {
                    onFail?.Invoke(exc);
                    GetHighscoresFail?.Invoke(exc);
                }));
        }

        IEnumerator CR_Answer(Func<HighScore[]> request, Action<HighScore[]> onSuccess, Action<Exception> onFail)
        {
            yield return null;
            HighScore[] scores;
            try
            {
                scores = request();
            }
            catch (Exception exc)
            {
                onFail?.Invoke(exc);
                yield break;
            }
            onSuccess(scores);
        }
    }
}

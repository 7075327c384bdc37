// The host's events, one command a line, as the start reads them from standard input and the tests send them.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using pumpkin.swf;

public static class Host
{
	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Do(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait": Engine.Run(F(w[1])); break;
			case "click": if (!SwfHost.Click(w[1])) return "no visible clip " + w[1] + "\n"; break;
			case "tap": Touch(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[1]), F(w[2]), 0)); break;
			case "drag": Touch(new Vector3(F(w[1]), F(w[2]), 0), new Vector3(F(w[3]), F(w[4]), 0)); break;
			case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
			case "focus":
				Engine.Broadcast("OnApplicationFocus", false);
				Engine.Broadcast("OnApplicationFocus", true);
				break;
			case "screen": return Screen();
			case "hole":
			case "heart":
			case "land":
				Ball ball = UnityEngine.Object.FindObjectsOfType<Ball>().FirstOrDefault();
				if (ball == null) return "no ball\n";
				if (w[0] == "land")
				{
					ball.gameObject.SendMessage("OnCollisionEnter", new Collision());
					break;
				}
				// With no hole on the ramp, the ball rolls on (ten seconds at most) into the next that comes.
				for (int i = 0; w[0] == "hole" && i < 600 && UnityEngine.Object.FindObjectsOfType<Hole>().Length == 0; i++) Engine.Frame();
				Component other = w[0] == "hole"
					? (Component)UnityEngine.Object.FindObjectsOfType<Hole>().OrderBy(h => Vector3.Distance(h.transform.position, ball.transform.position)).FirstOrDefault()
					: UnityEngine.Object.FindObjectsOfType<Heart>().FirstOrDefault(h => h.renderer.enabled);
				if (other == null) return "no " + w[0] + "\n";
				ball.gameObject.SendMessage("OnTriggerEnter", other.collider);
				other.gameObject.SendMessage("OnTriggerEnter", ball.collider);
				break;
			default: return "unknown command " + w[0] + "\n";
		}
		return string.Empty;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>A press at one point, moved to the other over ten frames, then released.</summary>
	static void Touch(Vector3 from, Vector3 to)
	{
		Input.SetMouse(from, true);
		Engine.Frame();
		for (int i = 1; from != to && i <= 10; i++)
		{
			Input.SetMouse(from + (to - from) * (i / 10f), true);
			Engine.Frame();
		}
		Input.SetMouse(to, false);
		Engine.Frame();
	}

	static string Screen()
	{
		StringBuilder text = new StringBuilder();
		text.AppendFormat("state {0}  score {1}  high {2}  hearts {3}  ball {4}  ramp {5}\n",
			GameStateManager.Instance.GameState, ScoreManager.Instance.Score, LeaderboardManager.Instance.LastHighScore,
			HeartManager.Instance.HeartCount, GameEngine.Instance.ballToPlay, GameEngine.Instance.rampToPlay);
		text.Append(SwfHost.Draw());
		foreach (string drawn in Engine.Drawn) text.Append("gui ").Append(drawn).Append('\n');
		return text.ToString();
	}
}

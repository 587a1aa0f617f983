// Runs one race, pressing the keys given as seconds:key pairs (Left, Right, Up, Down, Escape) at those
// seconds of the time the example has run (which goes on while the race is paused or slowed), and prints a line
// each second of race time and the result.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

var keys = args.Select (a => a.Split (':')).Select (p => (at: float.Parse (p[0], CultureInfo.InvariantCulture),
	key: Enum.Parse<KeyCode> (p[1] == "Escape" ? p[1] : p[1] + "Arrow", true))).ToList ();
Engine.Reset ();
var race = RaceScene.Build ();
int second = 1;
for (int frame = 0; frame < 15000 && !race.Over && !Engine.quit; frame++) {
	foreach (var k in keys.Where (k => k.at <= frame * 0.02f).ToList ()) {
		Engine.Press (k.key);
		keys.Remove (k);
	}
	race.Frame (0.02f);
	if (Time.time >= second) {
		Console.WriteLine ($"{second++,3}s  lap {race.lapText.text}  speed {(int)race.mover.speed}  cash {PlayerPrefs.GetInt ("CURRENT_CASH")}"
			+ $"  fuel {race.fuelBar.fillAmount:0%}  health {race.healthBar.fillAmount:0%}"
			+ $"  boosts {PlayerPrefs.GetInt ("Boost_PickUNum")}  slow motions {PlayerPrefs.GetInt ("Slow_PickUpNum")}");
	}
}
int earned = PlayerPrefs.GetInt ("CURRENT_CASH");
race.Frame (0.02f);
Console.WriteLine (race.complete.activeSelf ? "Level complete" : race.failed.activeSelf ? "Level failed" : "No result in time");
Console.WriteLine ($"Cash earned {earned}, total {PlayerPrefs.GetInt ("TOTAL_CASH")}");
Console.WriteLine ("Levels unlocked: 1" + string.Concat (Enumerable.Range (2, 4).Where (n => PlayerPrefs.GetInt ("IS_LEVEL" + n + "_LOCKED") == 1).Select (n => ", " + n)));

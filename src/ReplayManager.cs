using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Replays a hand recording from Resources through FenteRen.Hand. One move a line:
/// "delay startX startY startZ endX endY endZ" (delay in seconds after the previous move ended);
/// empty lines and lines starting with # are skipped.
/// </summary>
public static class ReplayManager {
	public static void loadFromFile(string fileName) {
		TextAsset file = Resources.Load(fileName.Replace(".bytes", string.Empty)) as TextAsset;
		if (file == null || FenteRen.Hand.instance == null)
			return;
		List<float[]> moves = new List<float[]>();
		foreach (string line in file.text.Split('\n')) {
			string l = line.Trim();
			if (l == string.Empty || l.StartsWith("#"))
				continue;
			string[] parts = l.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
			float[] move = new float[7];
			for (int i = 0; i < 7; i++)
				move[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			moves.Add(move);
		}
		FenteRen.Hand.instance.StartCoroutine(replay(FenteRen.Hand.instance, moves));
	}

	static IEnumerator replay(FenteRen.Hand hand, List<float[]> moves) {
		foreach (float[] m in moves) {
			while (hand.IsEnabledHand())
				yield return null;
			yield return new WaitForSeconds(m[0]);
			hand.SetHand(new Vector3(m[1], m[2], m[3]), new Vector3(m[4], m[5], m[6]));
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, as Unity is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    /// <summary>A run of the start: one of its scenes driven by its own script commands, and what it printed.</summary>
    public sealed class Play {
        public readonly List<string> Lines = new List<string>();

        public Play(string scene, string prefs = null) {
            Program.Setup();
            Host.Output = line => { lock (Lines) Lines.Add(line); };
            UnityEngine.Random.InitState(1);
            if (prefs != null) foreach (string kv in prefs.Split(' ')) UnityEngine.PlayerPrefs.SetInt(kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
            Host.LoadScene(Scenes.NameOf(scene));
        }

        /// <summary>Script lines, as the start reads them from standard input.</summary>
        public Play Do(string script) {
            foreach (string line in script.Split('\n', ';')) Program.Command(line);
            return this;
        }

        public T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
        public bool Saw(string text) { lock (Lines) return Lines.Any(l => l.Contains(text)); }
        public int Count(string text) { lock (Lines) return Lines.Count(l => l.Contains(text)); }
        public List<string> Gui() { Lines.Clear(); Do("gui"); return Lines.ToList(); }
        public override string ToString() { lock (Lines) return string.Join("\n", Lines); }
    }
}

// Drives the game as the player does: the example's scenes, the stand-in's frame loop, and input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards, so every test starts
    /// its own game from the Menu, in its own folder.
    /// </summary>
    public abstract class Play : IDisposable
    {
        /// <summary>
        /// Every line the host prints, such as the [sonido] lines the tests count.
        /// </summary>
        protected readonly List<string> printed = new List<string>();
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "rpg-tests", Guid.NewGuid().ToString("N"));

        protected Play()
        {
            Directory.CreateDirectory(dataPath);
            // Output and seed are set before Game.Start, so lines printed during the start are
            // kept and UnityEngine.Random rolls repeat from run to run.
            Host.Output = printed.Add;
            UnityEngine.Random.InitState(7);
            Game.Start(dataPath);
        }

        /// <summary>
        /// No script threw while the test played.
        /// </summary>
        public void Dispose()
        {
            // The folder is deleted before the error check, so a failing check still leaves
            // nothing behind.
            Directory.Delete(dataPath, true);
            Assert.Empty(Host.Errors);
        }

        protected static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Game.Do(command);
            }
        }

        protected static string Scene
        {
            get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
        }

        protected static int Count<T>()
        {
            int count = 0;
            foreach (GameObject go in Host.Objects)
            {
                // Counts components rather than objects, so two on one object count twice.
                count += go.GetComponents<T>().Length;
            }
            return count;
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        protected static string Text(string name)
        {
            // Game.Named gives null for an object it cannot find, so this throws a
            // NullReferenceException there rather than returning text.
            return Game.Named(name).GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static Vector3 Position(string name)
        {
            return Game.Named(name).transform.position;
        }

        /// <summary>
        /// Plays from the menu through the cutscene and the old dialogue's lines into the World.
        /// </summary>
        protected static void EnterWorld()
        {
            // Assumes the Menu is showing, so it must come first in a test.
            Do("click Jugar", "wait 2.2");
            for (int i = 0; i < 6; i++)
            {
                Do("key Space");
            }
            Do("wait 2.5", "key Space", "key Space", "wait 1");
        }

        /// <summary>
        /// Holds the arrows toward a point, across then up or down, until the player stands there or
        /// stops.
        /// </summary>
        protected static void WalkTo(float x, float y)
        {
            Walk(x, true, KeyCode.RightArrow, KeyCode.LeftArrow);
            Walk(y, false, KeyCode.UpArrow, KeyCode.DownArrow);
        }

        /// <summary>
        /// Walks toward a villager, following it, until its dialogue button shows close to it.
        /// </summary>
        protected static void Approach(string villager)
        {
            // Starting at one gives a magnitude of about 1.73, above 0.8, so a dialogue button
            // already showing cannot end the loop before delta is measured.
            Vector3 delta = Vector3.one;
            for (int i = 0; i < 600 && (Game.Named("BotonDialogo") == null || delta.magnitude > 0.8f); i++)
            {
                delta = Position(villager) - PlayerController.MyInstance.transform.position;
                Steer(delta.x, KeyCode.RightArrow, KeyCode.LeftArrow);
                Steer(delta.y, KeyCode.UpArrow, KeyCode.DownArrow);
                Host.Step();
            }
            // Lets go of every arrow and steps one frame, so the player has stopped before the
            // caller's next command.
            foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.DownArrow })
            {
                Host.Release(key);
            }
            Host.Step();
        }

        private static void Steer(float delta, KeyCode more, KeyCode less)
        {
            // Example: delta 1 releases less and holds more, delta -1 releases more and holds
            // less, and delta 0.1 releases both, so within 0.3 of the villager the player stops on
            // that axis.
            Host.Release(delta > 0.3f ? less : more);
            if (Math.Abs(delta) > 0.3f)
            {
                Host.Hold(delta > 0 ? more : less);
            }
            else
            {
                Host.Release(less);
            }
        }

        private static void Walk(float target, bool horizontal, KeyCode more, KeyCode less)
        {
            Func<float> at = () => horizontal ? PlayerController.MyInstance.transform.position.x : PlayerController.MyInstance.transform.position.y;
            // The direction is chosen once, from the starting side, and kept until the loop ends.
            KeyCode key = at() < target ? more : less;
            Host.Hold(key);
            // Ends within 0.06 of the target, or after three frames in a row with no movement, as
            // when blocked.
            for (int still = 0; Math.Abs(at() - target) > 0.06f && still < 3; )
            {
                float last = at();
                Host.Step();
                still = at() == last ? still + 1 : 0;
            }
            Host.Release(key);
            Host.Step();
        }
    }
}

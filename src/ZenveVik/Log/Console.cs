using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ZenveVik.Log
{
    /// <summary>
    /// Named reports that the running scenes register (game state, hierarchy, contexts...); a bug
    /// report writes each of them to its own file.
    /// </summary>
    public static class Console
    {
        private const string LOG_FOLDER = "Logs";

        private static readonly Dictionary<string, Func<string>> commands = new Dictionary<string, Func<string>>();

        /// <summary>
        /// A name added again takes the new command.
        /// </summary>
        public static void AddCommand(string name, Func<string> command)
        {
            commands[name] = command;
        }

        public static void RemoveCommand(string name)
        {
            commands.Remove(name);
        }

        /// <summary>
        /// Runs every registered command and writes its text to Logs/[name].txt under the data
        /// folder; returns the paths of the files written.
        /// </summary>
        public static List<string> LogToFiles()
        {
            string folder = Path.Combine(Application.persistentDataPath, LOG_FOLDER);
            Directory.CreateDirectory(folder);

            List<string> files = new List<string>();
            foreach (KeyValuePair<string, Func<string>> command in commands)
            {
                string text;
                try
                {
                    text = command.Value();
                }
                catch (Exception exception)
                {
                    // One failing report still leaves the others in the bug report.
                    text = exception.ToString();
                }

                string file = Path.Combine(folder, command.Key + ".txt");
                File.WriteAllText(file, text ?? string.Empty);
                files.Add(file);
            }
            return files;
        }
    }
}

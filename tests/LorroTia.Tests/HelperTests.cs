/*
 * Exercises the small helpers one at a time: recursive directory copy, key and value line parsing,
 * composite string formatting, the write-once tAction.Action, and serialization of every exception
 * type in the LorroTia assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using LorroTia;
using Xunit;

namespace LorroTia.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CopyDirectoryCopiesSubfoldersAndOverwrites()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string source = Path.Combine(root, "source");
            string target = Path.Combine(root, "target");
            Directory.CreateDirectory(Path.Combine(source, "sub", "deeper"));
            File.WriteAllText(Path.Combine(source, "top.txt"), "new top");
            File.WriteAllText(Path.Combine(source, "sub", "deeper", "leaf.txt"), "leaf");
            Directory.CreateDirectory(target);
            // A stale top.txt already in the target checks that copying overwrites the file
            // instead of failing or skipping it.
            File.WriteAllText(Path.Combine(target, "top.txt"), "old top");

            FileHelperMonkey.CopyDirectory(source, target);

            Assert.Equal("new top", File.ReadAllText(Path.Combine(target, "top.txt")));
            Assert.Equal("leaf", File.ReadAllText(Path.Combine(target, "sub", "deeper", "leaf.txt")));
            Directory.Delete(root, true);
        }

        [Fact]
        public void ParseTakesTheFirstMatchingLineWithASeparator()
        {
            // For key "size", the line "Size only" has no "=" and is passed over. The first line
            // naming the key with the separator gives "12", not the later "99".
            string input = "Name: lorro\r\nSize only\r\nSize = 12\r\nSize = 99\r\n";

            Assert.Equal("12", StringPairParser.Parse(input, "size", "="));
            // A key that no line holds throws ArgumentException instead of returning an empty
            // value.
            Assert.Throws<ArgumentException>(() => StringPairParser.Parse(input, "colour", "="));
        }

        [Fact]
        public void BuildStringFollowsCompositeFormatRules()
        {
            // {{ and }} stand for literal braces and D3 pads 7 to "007". A bare {disk} is not a
            // valid placeholder, so it throws.
            Assert.Equal("{disk} C: 007", StringHelper.BuildString("{{disk}} {0}: {1:D3}", "C", 7));
            Assert.Throws<FormatException>(() => StringHelper.BuildString("{disk}", "C"));
        }

        [Fact]
        public void ActionMayBeSetOnlyOnce()
        {
            tAction action = new tAction();
            action.Action = 4;

            // Setting the same value a second time still throws, and the first value stays.
            Assert.Throws<FormatException>(() => action.Action = 4);
            Assert.Equal(4, action.Action);
        }

        [Fact]
        public void ExceptionsSurviveSerialization()
        {
            var types = typeof(tAction).Assembly.GetTypes().Where(t => typeof(Exception).IsAssignableFrom(t)).ToList();
            // Twelve is the number of exception types the assembly defines, so adding or removing
            // one changes this count. Each type needs a constructor taking a message and an inner
            // exception, and must round-trip through BinaryFormatter with both kept.
            Assert.Equal(12, types.Count);
            foreach (Type type in types)
            {
                Exception original = (Exception)Activator.CreateInstance(type, "failed", new InvalidOperationException("cause"));
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, original);
                stream.Position = 0;

                Exception copy = (Exception)formatter.Deserialize(stream);

                Assert.IsType(type, copy);
                Assert.Equal("failed", copy.Message);
                Assert.IsType<InvalidOperationException>(copy.InnerException);
                Assert.Equal("cause", copy.InnerException.Message);
            }
        }
    }
}

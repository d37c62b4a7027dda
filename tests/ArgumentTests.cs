/*
 * Checks how VbsArgumentCollection exposes arguments: lookup by position or name, counting,
 * GetOrCreate and Add on an existing name, type changes and enumeration. xUnit builds a new
 * instance per test, so each test starts from an empty collection.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using System;
using System.Collections;
using Xunit;

namespace Tests
{
    public class ArgumentTests
    {
        private readonly VbsArgumentCollection _arguments = new VbsArgumentCollection(new ArgumentCollection());

        [Fact]
        public void ItemByIndexFromOneOrByName()
        {
            // The items are added out of name order, yet item 1 is "a" because items follow
            // ascending name order. The string "2", which names no argument, still reaches the
            // second item.
            _arguments.Add("b", "2", (int)DataType.Text, "");
            _arguments.Add("a", "1", (int)DataType.Text, "");

            Assert.Equal("a", _arguments[1].Name);
            Assert.Equal("b", _arguments["2"].Name);
            Assert.Equal("2", _arguments["b"].Value);
            // Position 3 in a two-item collection throws a plain Exception, and so does the
            // unknown name "c".
            Assert.Throws<Exception>(() => _arguments[3]);
            Assert.Throws<Exception>(() => _arguments["c"]);
        }

        [Fact]
        public void EmptyCollectionCountsZero()
        {
            Assert.Equal(0, _arguments.Count());
            // A collection built over null also counts zero.
            Assert.Equal(0, new VbsArgumentCollection(null).Count());
        }

        [Fact]
        public void GetOrCreateAndAddKeepTheExistingValue()
        {
            _arguments.Add("n", "42", (int)DataType.Text, "first");

            Assert.Equal("42", _arguments.GetOrCreate("n", (int)DataType.Text, "other").Value);
            // Add on an existing name keeps the value "42" but takes the new type and the new
            // description.
            IVbsArgument added = _arguments.Add("n", "other", (int)DataType.Double, "second");

            Assert.Equal("42", added.Value);
            Assert.Equal((int)DataType.Double, added.Type);
            Assert.Equal("second", _arguments["n"].Description);
        }

        [Fact]
        public void ChangingTypeConvertsTheValue()
        {
            IVbsArgument argument = _arguments.Add("n", "42", (int)DataType.Text, "");

            argument.Type = (int)DataType.Integer;

            Assert.Equal(42, _arguments["n"].Value);
        }

        [Fact]
        public void ForEachWorksOnASnapshot()
        {
            _arguments.Add("a", "1", (int)DataType.Text, "");
            // The enumerator is taken before "b" is added, so it sees only "a".
            IEnumerator items = _arguments.GetEnumerator();
            _arguments.Add("b", "2", (int)DataType.Text, "");

            Assert.True(items.MoveNext());
            Assert.Equal("a", ((IVbsArgument)items.Current).Name);
            Assert.False(items.MoveNext());
        }
    }
}

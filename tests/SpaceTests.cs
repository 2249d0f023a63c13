/*
 * Tests the piano and matrix note layouts: turning pixel positions into cells, finding a MIDI
 * note's cell, expanding a root cell into chord cells, and the player's chord selection. It also
 * checks that a cell takes its distance from its nearest tile, where a circle tile's bounds end,
 * and degree names in a key below C.
 */
using System.Linq;
using Pelretix.Ts.Core;
using Xunit;

namespace Pelretix.Ts.Core.Tests
{
    public class SpaceTests
    {
        /// <summary>
        /// Picks the chord value whose display name matches and pairs it with the default voicing;
        /// a name not in the domain makes First throw.
        /// </summary>
        static TsChord Chord(string name)
        {
            return new TsChord(TestHost.Value(new TSChordParameterDomain(null), name), new TsVoicingParameterDomain(null).Default);
        }

        [Fact]
        public void PianoFindsBlackAndWhiteKeysAndMajorChordOnMiddleC()
        {
            TsSpace piano = TsSpace.CreatePiano(null);

            // Middle C is the 15th white key from C2, 16 pixels each: x 224 to 239; C# sits on
            // the edge at 240, on the upper part of the keys.
            Assert.Equal(61, piano.CellAt(240, 50).Note);
            // x 228 falls inside middle C's span of 224 to 239, so the note is 60.
            Assert.Equal(60, piano.CellAt(228, 50).Note);
            Assert.Equal(62, piano.CellAt(240, 10).Note);
            // x 1000 is past the keyboard, whose width is checked below 600, so no cell is found.
            Assert.Null(piano.CellAt(1000, 10));
            Assert.True(piano.Width < 600 && piano.Height >= 60 && piano.Height <= 80);

            TsCell c = piano.GetCellForMidiNote(60);
            // A major chord on C gives the root, the root plus 4 and the root plus 7: 60, 64, 67.
            Assert.Equal(new[] { 60, 64, 67 }, piano.GetChordCells(c, Chord("Maj"), false).Select(cell => cell.Note).ToArray());
            // With no chord only the root cell comes back.
            Assert.Equal(new[] { 60 }, piano.GetChordCells(c, null, false).Select(cell => cell.Note).ToArray());
        }

        [Fact]
        public void CellIsAsNearAsItsNearestTileAndCircleEndsAtItsBounds()
        {
            TsCircleTile near = new TsCircleTile(10, 10, 5);
            TsCell cell = new TsCell(new System.Collections.Generic.List<TsTile> { near, new TsCircleTile(100, 100, 5) }, 60);
            // The cell's distance matches the tile at (10,10), not the one at (100,100).
            Assert.Equal(near.DistanceToOrigin, cell.DistanceToOrigin);

            // Centre 10, radius 5: the bounds run from 5 to 14.
            Assert.True(near.Contains(5, 10) && near.Contains(14, 10));
            // 4 and 15 fall just outside, so the far edge is centre plus radius minus one.
            Assert.False(near.Contains(4, 10) || near.Contains(15, 10));
        }

        [Fact]
        public void SelectingSelectsTheChordWhileTheOtherSpaceIsDisconnected()
        {
            TsPlayer player = new TsPlayer(null, "test");
            player.MatrixPlayerSpace.Space = TsSpace.CreatePiano(null);

            player.Select(60, Chord("Maj"), true);
            Assert.Equal(new[] { 60, 64, 67 }, player.SelectedNotes.ToArray());
        }

        [Fact]
        public void KeyStartingBelowCFindsItsTonicOnB()
        {
            TsScale major = TsNote.Scales.First(s => s.ScaleParameter.DisplayValue == "Major");
            TsKey cFlat = new TsKey(0, 0, -1);
            Assert.Equal("I", TsNote.PitchClassToDegree(11, major, cFlat));
            Assert.Equal("II", TsNote.PitchClassToDegree(1, major, cFlat));
        }

        [Fact]
        public void MatrixCellForNoteAndCellAtAgreeAndMissingChordNotesAreLeftOut()
        {
            TsSpaceParameterDomain layouts = new TsSpaceParameterDomain(null);
            TsSpace matrix = TsSpace.CreateMatrix(null, layouts.Default);
            Assert.True(matrix.Width <= 713 && matrix.Height <= 426);

            TsCell cell = matrix.GetCellForMidiNote(52);
            // Hit-testing a cell's own centre returns that same cell object.
            Assert.Same(cell, matrix.CellAt(cell.CenterX, cell.CenterY));
            Assert.Null(matrix.GetCellForMidiNote(127));

            int highest = matrix.Cells.Max(c => c.Note);
            TsCell top = matrix.GetCellForMidiNote(highest);
            // The highest note has no cells for its third and fifth, so only the root is returned.
            Assert.Equal(new[] { highest }, matrix.GetChordCells(top, Chord("Maj"), false).Select(c => c.Note).ToArray());
        }
    }
}

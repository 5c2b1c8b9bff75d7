/*
 * Checks table loading. The shipped tables must parse int, string, float, int-array and Point-list
 * columns. Guide writes a one-row tab-separated TableNewbieGuide file to a temp path to test how
 * piece positions are parsed.
 */
using System;
using System.IO;
using ClientCore;
using Xunit;

namespace Game.Tests
{
    public class TableTests
    {
        [Fact]
        public void LoadTablesReadsEveryKindOfColumn()
        {
            GameHost.Reset();
            TableDB db = TSingleton<TableDB>.Singleton;
            db.LoadTables();
            db.LoadAudioTable();
            Assert.Equal(5, db.GameCofnigTable[1].m_InitStamina);
            Assert.Equal("MainScene", db.SceneConfigTable[2].m_SceneName);
            Assert.True(db.GoodsTable[3020].m_Price > 0f);
            Assert.Equal(new[] { 1, 2 }, db.UIConfigTable.GetRowByIndex(0).m_SceneType);
            Assert.Equal(new Point(3, 5), db.NewbieGuideTable[1].pieces[0]);
            Assert.Equal(3, db.NewbieGuideTable[1].m_PiecePos.Length);
            Assert.True(db.AudioFileTable.RowCount() > 0);
        }

        static Table<TableNewbieGuide> Guide(string piecePos)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tab");
            // Only the piecePos column changes between tests; the first column, 7, is the key the
            // tests read back.
            File.WriteAllText(file, "#guide\n7\t0\ttext\t1\t\t\t\t0\t0\t1\t\t\t0\t1\t1\t" + piecePos + "\t\t0\t\t0\n");
            var table = new Table<TableNewbieGuide>();
            table.Load(file);
            return table;
        }

        [Fact]
        public void EmptyPiecePositionsLeavePiecesNull()
        {
            // An empty piece-position column leaves pieces null rather than an empty array.
            Assert.Null(Guide("")[7].pieces);
        }

        [Fact]
        public void PiecePositionWithoutHashThrows()
        {
            // A position with no # separator throws IndexOutOfRangeException while loading instead
            // of being read.
            Assert.Throws<IndexOutOfRangeException>(() => Guide("35"));
        }
    }
}

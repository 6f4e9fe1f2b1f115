/*
 * Runs the sample scenes and helpers through Play and checks their effects. These cover language
 * keys, an object pool, data file reading, CSV parsing, message dispatch with delay, and a
 * singleton. Most tests load a scene, wait one step so its scripts start, press keys, then check
 * printed lines or objects. The CSV test calls the reader directly on an in-memory stream.
 */
using System.IO;
using System.Linq;
using System.Text;
using I2.Loc;
using StarSharp;
using StarSharp.Messages;
using Xunit;

public class SampleTests
{
    [Fact]
    public void LanguageKeysSwitchTheLanguage()
    {
        Play.Load("TestLanguage");
        // Key D selects English and key C selects Chinese.
        Play.Run("key D", "wait 0.05");
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Play.Run("key C", "wait 0.05");
        Assert.Equal("Chinese", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void PoolHandsOutAndTakesBackItsObjects()
    {
        Play.Load("TestObjectPool");
        Play.Run("wait 0.05");
        var pool = Play.Find("SinglePool").transform;
        // The pool starts with 10 children. Key C hands one out as a root PoolItem(Clone), and key
        // D takes it back.
        Assert.Equal(10, pool.Cast<object>().Count());
        Assert.Null(Play.Find("PoolItem(Clone)"));
        Play.Run("key C", "wait 0.05");
        Assert.Equal(9, pool.Cast<object>().Count());
        Assert.NotNull(Play.Find("PoolItem(Clone)"));
        Play.Run("key D", "wait 0.05");
        Assert.Equal(10, pool.Cast<object>().Count());
        Assert.Null(Play.Find("PoolItem(Clone)"));
    }

    [Fact]
    public void ReadDataLogsTheXmlEntryAndEachTableRow()
    {
        Play.Load("TestReadData");
        var output = Play.Run("wait 0.05");
        Assert.Equal(1, Play.Lines(output, "读取的内容:A single shell from the main gun"));
        Assert.Equal(1, Play.Lines(output, "key:1,val1:张三,val2:20"));
        // A quoted comma stays inside the field, and an empty last cell prints as nothing after
        // "val2:".
        Assert.Equal(1, Play.Lines(output, "key:2,val1:Smith, John,val2:31"));
        Assert.Equal(1, Play.Lines(output, "key:3,val1:李四,val2:"));
    }

    [Fact]
    public void CsvReaderKeepsQuotedFieldsAndFallsBackForMissingCells()
    {
        // The header line is not counted as a row, leaving 2 rows. Doubled quotes become one
        // quote, and a line break inside quotes stays in the field.
        var csv = "h\r\n\"a, \"\"b\"\"\",\"two\r\nlines\"\r\nc\r\n";
        var table = CsvFileReader.ReadAll(new MemoryStream(Encoding.UTF8.GetBytes(csv)), Encoding.UTF8, 1);
        Assert.Equal(2, table.rows.Count);
        Assert.Equal("a, \"b\"", table.GetString(0, 0, "-"));
        Assert.Equal("two\r\nlines", table.GetString(0, 1, "-"));
        Assert.Equal("c", table.GetString(1, 0, "-"));
        // A cell past a short row, and any row past the end, both give the fallback "-".
        Assert.Equal("-", table.GetString(1, 1, "-"));
        Assert.Equal("-", table.GetString(2, 0, "-"));
    }

    [Fact]
    public void DispatcherDeliversTheStartedMessage()
    {
        Play.Load("TestSimpleEventDispatcher");
        Assert.Contains("Whoo Hoo!", Play.Run("wait 0.05"));
    }

    [Fact]
    public void DelayedMessageArrivesAfterItsDelayAcrossASceneLoad()
    {
        object received = null;
        // The listener is added before the scene loads. The message, sent with a 1 s delay, has
        // not arrived at 0.9 s despite the load in between, and has arrived by 1.1 s.
        MessageDispatcher.AddListener("LATER", m => received = m.Data, false);
        Play.Load("TestSingleton");
        MessageDispatcher.SendMessage(this, "LATER", "late", 1f);
        Play.Run("load TestLanguage", "wait 0.9");
        Assert.Null(received);
        Play.Run("wait 0.2");
        Assert.Equal("late", received);
    }

    [Fact]
    public void SingletonIsMadeOnceAndLogged()
    {
        Play.Load("TestSingleton");
        var output = Play.Run("wait 0.05");
        // The logged line follows Object.ToString, which prints the name and then the type in
        // brackets.
        Assert.Equal(1, Play.Lines(output, "SingletonSample (SingletonSample)"));
        Assert.Equal(1, Play.Count("SingletonSample"));
        Assert.Same(TSingleton<SingletonSample>.instance, Play.Find("SingletonSample").GetComponent<SingletonSample>());
    }
}

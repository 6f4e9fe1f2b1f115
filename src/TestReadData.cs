/*
 * Loads two sample data sets at startup and logs them: an XML resource parsed into XMLData items,
 * and a UTF-8 CSV table whose first three columns are printed for each row.
 */
using UnityEngine;
using System.IO;
using StarSharp;
using System.Text;

/// <summary>
/// 需要解析的XML对应数据
/// </summary>
public class XMLData
{
    public int id { get; set; }
    public string name { get; set; }
    public string desc { get; set; }
}

public class TestReadData : MonoBehaviour {
	void Start () {
        //读取XML
        ReadXML();
        //读取Table
        ReadTable();
	}

    void Update () {

    }

    private void ReadXML()
    {
        // Reading listData[0] needs the load to return at least one item.
        var listData = Utils.LoadXML<XMLData>("xml");
        Debug.Log("读取的内容:" + listData[0].desc);
    }

    private void ReadTable()
    {
        // Resources.Load returns null when no TextAsset named table exists, so textAsset.bytes
        // needs that asset to be present.
        var textAsset = Resources.Load<TextAsset>("table");
        //文本表可以存在任意地方，只要数据从流中读取出来就可以
        //这里为了方便资源管理一般将数据文件放在Resources下
        var data = textAsset.bytes;
        //得到磁盘文件的二进制流
        var stream = new MemoryStream(data);

        //初始化数据表格，并且读取表格内容
        //这里要确保编码是UTF-8，否则字符会乱码；有中文字符不能用ASCII编码
        var table = StarSharp.CsvFileReader.ReadAll(stream, Encoding.UTF8, 1);

        //遍历表内容
        for (int index = 0; index < table.rows.Count; index++)
        {
            // col restarts at 0 for each row, and the post-increments read columns 0, 1 and 2 in
            // turn.
            int col = 0;
            //类型为string，读取的列数加1
            var id = table.GetString(index, col++, string.Empty);
            var name = table.GetString(index, col++, string.Empty);
            var age = table.GetString(index, col++, string.Empty);
            Debug.Log(string.Format("key:{0},val1:{1},val2:{2}", id, name, age));
        }
    }
}

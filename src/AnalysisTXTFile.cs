/*
 * Scans every file under the configured analysis folder, groups the .unity3d names found on
 * missing-file lines by the asset category named in the nearest earlier .txt line, and writes the
 * groups to one report file. Start runs the read and then the write. Both use the static dataDic,
 * which the read clears first, so the report reflects only the latest scan.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AnalysisTXTFile : MonoBehaviour
{
    //定义字典数据结构 用来存储数据
    private static Dictionary<string, List<string>> dataDic = new Dictionary<string, List<string>>();

    void Start()
    {
        // The read must come first, because WriteToNewTxt only prints what ReadTxtFileContent left
        // in dataDic; both take the same folder, so the report lands inside the scanned folder.
        ReadTxtFileContent(SourceToolMenu.instance.analysisTxtPath);
        WriteToNewTxt(SourceToolMenu.instance.analysisTxtPath, SourceToolMenu.instance.analysisTxtFileName);
    }

    #region Update方法

    void Update()
    {
    }

    #endregion

    private static void ReadTxtFileContent(string dataPath)
    {
        string str = null;

        if (dataDic.Count > 0)
        {
            dataDic.Clear();
        }

        if (Directory.Exists(dataPath))
        {
            DirectoryInfo folder = new DirectoryInfo(dataPath);

            // AllDirectories makes the scan recursive, and every file is read whatever its
            // extension.
            foreach (FileInfo file in folder.GetFiles("*", SearchOption.AllDirectories))
            {
                FileStream fs = file.OpenRead();

                StreamReader sr = new StreamReader(fs);

                string readStr = sr.ReadToEnd();

                // Every hyphen is dropped before the text is split, so names are matched and
                // stored without hyphens.
                readStr = readStr.Replace("-", string.Empty);

                string[] arr = readStr.split("\n");

                for (int i = 0; i < arr.Length; i++)
                {
                    // str is kept across lines and files, so each missing-file line is filed under
                    // the latest category seen, and skipped after a name of no known kind.
                    if (arr[i].Contains(".txt") && !dataDic.ContainsKey(arr[i]))
                    {
                        str = SwitchStr(arr[i]);

                        // SwitchStr returns null for an unknown word; a category seen again reuses
                        // its list, so names from several files merge under one key.
                        if (str != null && !dataDic.ContainsKey(str))
                        {
                            dataDic.Add(str, new List<string>());
                        }
                    }

                    if (str != null && arr[i].Contains("找不到文件"))
                    {
                        string[] data = arr[i].split("找不到文件");

                        for (int j = 0; j < data.Length; j++)
                        {
                            // Only pieces containing .unity3d are kept, and the Contains check on
                            // the list keeps each name once per category.
                            if (data[j].Contains(".unity3d") && !string.IsNullOrEmpty(data[j]) && !dataDic[str].Contains(data[j]))
                            {
                                dataDic[str].Add(data[j]);
                            }
                        }
                    }
                }

                sr.Close();
                fs.Close();
            }
        }
    }


    /// <summary>
    /// 将字典数据结构写入到新的txt文件中
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileName"></param>
    private static void WriteToNewTxt(string path, string fileName)
    {
        path = path + "/" + fileName + ".txt";

        int i = 0;

        if (File.Exists(path))
        {
            File.Delete(path);
        }

        FileStream fs = new FileStream(path, FileMode.Create);

        StreamWriter sw = new StreamWriter(fs);

        // Categories are numbered from 1 in the order the dictionary yields them; e.g. a first key
        // audio gives the heading 1.audio, then a line of spaces, then all its names on one line,
        // each followed by two spaces.
        foreach (string item in dataDic.Keys)
        {
            i++;

            sw.WriteLine(i.ToString() + "." + item);

            sw.WriteLine("     ");

            for (int j = 0; j < dataDic[item].Count; j++)
            {
                //开始写入
                sw.Write(dataDic[item][j] + "  ");
            }

            // This WriteLine ends the names line, and the next two add spacer lines before the
            // following category.
            sw.WriteLine("     ");
            sw.WriteLine("     ");

            sw.WriteLine("     ");
        }

        //关闭流
        sw.Flush();
        sw.Close();
        fs.Close();
    }


    #region 其他方法

    /// <summary>
    /// Each test overwrites the previous one, so the last matching word in this order wins: a name
    /// containing uishader also contains shader but comes out as uishader. When nothing matches, an
    /// error is logged and null is returned.
    /// </summary>
    private static string SwitchStr(string str)
    {
        string data = null;

        if (str.Contains("audio"))
        {
            data = "audio";
        }
        if (str.Contains("character"))
        {
            data = "character";
        }
        if (str.Contains("cutsce"))
        {
            data = "cutsce";
        }
        if (str.Contains("particle"))
        {
            data = "particle";
        }
        if (str.Contains("scene"))
        {
            data = "scene";
        }
        if (str.Contains("shader"))
        {
            data = "shader";
        }
        if (str.Contains("texture"))
        {
            data = "texture";
        }
        if (str.Contains("uishader"))
        {
            data = "uishader";
        }

        if (string.IsNullOrEmpty(data))
        {
            Debug.LogError("转换不出来这个玩意儿：" + str);

            return null;
        }

        return data;
    }

    #endregion
}

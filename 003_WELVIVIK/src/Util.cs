/*
 * Static helpers and extension methods for the game: random numbers and list shuffling from one
 * shared System.Random, small UI tweaks, file and JSON I/O, angle and direction math, mesh data
 * for quads and radial fills, component and child lookup, and NavMesh queries. Every disk path
 * goes through PathForDocumentsFile, so the write and read helpers agree on one platform-specific
 * folder. The JSON file loaders read that folder first and can fall back to a text asset in a Json
 * folder under Resources. The mesh helpers fill caller-owned lists or replace ref arrays and never
 * build a Mesh themselves.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using System;

public static class Util
{
    /// <summary>
    /// One generator, created once, feeds both GetRandomNumber overloads and Shuffle, so all three
    /// draw from a single sequence.
    /// </summary>
    static System.Random random = new System.Random();

    /// <summary>
    /// NextDouble lies in [0, 1), so the result lies in [minimum, maximum); for example 2 and 5
    /// with a draw of 0.5 give 0.5 * 3 + 2 = 3.5. Swapped bounds still work and give (maximum,
    /// minimum].
    /// </summary>
    public static double GetRandomNumber(double minimum, double maximum)
    {
        return random.NextDouble() * (maximum - minimum) + minimum;
    }

    /// <summary>
    /// Float version of the same mapping; the draw is cast to float first, so all the arithmetic is
    /// done in float.
    /// </summary>
    public static float GetRandomNumber(float minimum, float maximum)
    {
        return (float)random.NextDouble() * (maximum - minimum) + minimum;
    }

    /// <summary>
    /// In-place Fisher-Yates shuffle: n walks down from Count - 1 and item n is swapped with a
    /// random index k in [0, n], so a 3-item list picks k from 0..2 and then 0..1. Lists of 0 or 1
    /// items are left untouched.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = random.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
    /// <summary>
    /// Forces a full garbage collection and then sets the target frame rate to 60 on each call.
    /// </summary>
    public static void CleanMemory()
    {
        System.GC.Collect();
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Color is a struct, so a copy is edited and assigned back; writing text.color.a directly does
    /// not compile.
    /// </summary>
    public static void SetAlpha(this Text text, float alpha)
    {
        Color color = text.color;
        color.a = alpha;
        text.color = color;
    }

    /// <summary>
    /// Same copy, edit and assign pattern, since localScale is a Vector3 struct; only x changes,
    /// while y and z keep their values.
    /// </summary>
    public static void SetScaleX(this RectTransform rect, float scale)
    {
        Vector3 scalev = rect.localScale;
        scalev.x = scale;
        rect.localScale = scalev;
    }

    #region file io

    /// <summary>
    /// Creates or overwrites the file at PathForDocumentsFile(filename); closing the writer flushes
    /// its buffered text into the file, and the later stream close only ends what is already
    /// closed.
    /// </summary>
    public static void WriteStringToFile(string str, string filename)
    {
        string path = PathForDocumentsFile(filename);
        FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new StreamWriter(file);
        sw.Write(str);
        sw.Close();
        file.Close();
    }

    /// <summary>
    /// Resources.Load takes a path relative to a Resources folder with no extension and gives null
    /// when nothing is found; LoadResourceTextfile below behaves the same way.
    /// </summary>
    public static string ReadStringFromResource(string filename)
    {
        TextAsset file = Resources.Load<TextAsset>(filename);
        if (file != null)
        {
            return file.text;
        }
        return null;
    }

    /// <summary>
    /// Returns null rather than an empty string for a missing file, so the JSON loaders can tell
    /// absent from empty and fall back to Resources.
    /// </summary>
    public static string ReadStringFromFile(string filename)
    {
        string path = PathForDocumentsFile(filename);
        if (File.Exists(path))
        {
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(file);
            string str = null;
            str = sr.ReadToEnd();
            sr.Close();
            file.Close();
            return str;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The result is always inside the parent of a Unity-provided folder; filename may contain
    /// subfolders, which Path.Combine keeps.
    /// </summary>
    public static string PathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the last five characters of dataPath are cut, then its final segment, before
            // Documents is added: /x/App/Game.app/Data gives /x/App/Documents/filename.
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the file goes one level above persistentDataPath, so /a/b/files gives
            // /a/b/filename.
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            // Elsewhere, the Editor included, it goes in the parent of dataPath; in the Editor
            // dataPath ends in Assets, so files land in the project folder.
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }

    /// <summary>
    /// Keeps the text after the last '/', so "Json/items.json" gives "items.json", and with ext
    /// false also drops everything from the last '.', giving "items". Backslashes are not treated
    /// as separators, and a name without '.' is returned whole.
    /// </summary>
    public static string getFileNameFromPath(string path, bool ext = true)
    {
        int index = path.LastIndexOf('/');
        if (index >= 0)
        {
            path = path.Substring(index + 1, path.Length - index - 1);
        }

        if (!ext)
        {
            index = path.LastIndexOf('.');
            if (index >= 0)
            {
                path = path.Substring(0, index);
            }
        }

        return path;
    }

    /// <summary>
    /// Directory.CreateDirectory also creates any missing parent folders; a folder that already
    /// exists is left as it is.
    /// </summary>
    public static void CreateFolder(string path)
    {
        string fullpath = PathForDocumentsFile(path);
        if (!Directory.Exists(fullpath))
        {
            Directory.CreateDirectory(fullpath);
        }
    }


    /// <summary>
    /// Deletes recursively, including every file and subfolder inside; a missing folder is ignored.
    /// </summary>
    public static void DeleteFolder(string path)
    {
        string fullpath = PathForDocumentsFile(path);
        if (Directory.Exists(fullpath))
        {
            Directory.Delete(fullpath, true);
        }
    }


    public static string LoadResourceTextfile(string path)
    {
        TextAsset targetFile = Resources.Load<TextAsset>(path);
        if (targetFile == null)
        {
            return null;
        }

        return targetFile.text;
    }
    #endregion

    /// <summary>
    /// Serializes the object to string
    /// </summary>
    public static string SerializeToStr<T>(this T obj) where T : class
    {
        // JsonUtility writes public and [SerializeField] fields, not properties, in compact form
        // without indentation.
        string serializedValue = JsonUtility.ToJson(obj);
        return serializedValue;
    }

    /// <summary>
    /// Deserializes the object from json string.
    /// </summary>
    /// <typeparam name="T">The object type.</typeparam>
    /// <param name="str">The serialized data string.</param>
    public static T DeserializeFromStr<T>(string str) where T : class
    {
        return JsonUtility.FromJson<T>(str);
    }

    public static T CloneDataClass<T>(T org) where T : class
    {
        // Deep-copies through a JSON round trip, so only fields JsonUtility serializes carry over
        // and any other field comes back at its default.
        string jsonStr = JsonUtility.ToJson(org);
        return JsonUtility.FromJson<T>(jsonStr);
    }

    #region Json

    /// <summary>
    /// Pretty-prints with indentation; any exception is logged and turned into a null result.
    /// </summary>
    public static string ToJsonFromObject(object obj)
    {
        try
        {
            return JsonUtility.ToJson(obj, true);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return null;
    }

    /// <summary>
    /// Unlike ToJsonFromObject there is no try/catch here, so serialization and disk errors reach
    /// the caller; an empty JSON string returns false and writes nothing.
    /// </summary>
    public static bool ToJsonFileFromObject(object obj, string filename)
    {
        string jsonstr = JsonUtility.ToJson(obj, true);
        if (jsonstr == null || jsonstr.Length <= 0)
        {
            return false;
        }

        string path = PathForDocumentsFile(filename);
        // Encoding.UTF8.GetBytes adds no byte order mark, and FileMode.Create truncates an older,
        // longer file before the write.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonstr);
        FileStream file = new FileStream(path, FileMode.Create);
        file.Write(bytes, 0, bytes.Length);
        file.Close();

        return true;
    }


    /// <summary>
    /// Parse errors are logged and turned into null instead of being thrown.
    /// </summary>
    public static T FromJsonToObject<T>(string json) where T : class
    {
        try
        {
            return JsonUtility.FromJson<T>(json);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return null;
    }

    /// <summary>
    /// JsonUtility cannot read a top-level JSON array, so list data must arrive as an object with a
    /// datas field, such as {"datas":[1,2]}; the field name has to match exactly.
    /// </summary>
    [Serializable]
    public class Wrapper<T>
    {
        public List<T> datas;
    }

    /// <summary>
    /// Parses that wrapper object and returns its list; any exception is logged and gives null.
    /// </summary>
    public static List<T> FromJsonToArray<T>(string json)
    {
        try
        {
            Wrapper<T> wrapdata = JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapdata.datas;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return null;
    }

    /// <summary>
    /// Reads the file under PathForDocumentsFile first, and only when it is absent and defaultread
    /// is true loads the bundled copy: "save/items.json" becomes the Resources path "Json/items".
    /// When neither source exists the result is null.
    /// </summary>
    public static T FromJsonFileToObject<T>(string filename, bool defaultread = true) where T : class
    {
        string json = ReadStringFromFile(filename);
        if (json == null)
        {
            if (defaultread)
            {
                string localpath = "Json/" + getFileNameFromPath(filename, false);
                json = LoadResourceTextfile(localpath);
                if (json == null)
                {
                    return null;
                }

                json.Replace("null", "\"\"");
            }
            else
            {
                return null;
            }
        }

        return FromJsonToObject<T>(json);
    }


    /// <summary>
    /// Same lookup order as FromJsonFileToObject, but the text is parsed through the datas wrapper
    /// of FromJsonToArray.
    /// </summary>
    public static List<T> FromJsonFileToArray<T>(string filename, bool defaultread = true)
    {
        string json = ReadStringFromFile(filename);
        if (json == null)
        {
            if (defaultread)
            {
                string localpath = "Json/" + getFileNameFromPath(filename, false);
                json = LoadResourceTextfile(localpath);
                if (json == null)
                {
                    return null;
                }

                json.Replace("null", "\"\"");
            }
            else
            {
                return null;
            }
        }

        return FromJsonToArray<T>(json);
    }

    #endregion

    #region string

    /// <summary>
    /// Turns each literal two-character sequence of backslash and n into a real line break, so text
    /// stored as Line1\nLine2 shows on two lines; a null desc throws.
    /// </summary>
    public static string ConvertkDescString(string desc)
    {
        string convrtstr = desc;

        convrtstr = desc.Replace("\\n", "\n");

        return convrtstr;
    }
    #endregion

    #region direction

    /// <summary>
    /// Wraps an angle into [0, 360] by adding or subtracting 360 once per pass, and leaves both 0
    /// and 360 as they are: 750 gives 390 and then 30, and -30 gives 330.
    /// </summary>
    public static float AdjustDegree(float degree)
    {
        float returndegree = degree;

        // The pass count is |degree / 360| + 1, truncated: 750 gives 3 passes, enough to reach 30
        // and return it, while -30 gives 1 pass, after which 330 falls through to the final
        // return.
        int loopcount = (int)(Mathf.Abs(returndegree / 360) + 1);

        for (int i = 0; i < loopcount; i++)
        {
            if (returndegree >= 0 && returndegree <= 360)
            {
                return returndegree;
            }
            else if (returndegree > 360)
            {
                returndegree -= 360;
            }
            else if (returndegree < 0)
            {
                returndegree += 360;
            }
        }

        return returndegree;
    }

    /// <summary>
    /// Unit vector for an angle measured counterclockwise from +x: 0 gives (1, 0) and pi / 2 gives
    /// about (0, 1).
    /// </summary>
    public static Vector2 RadianToVector2(float radian)
    {
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }

    public static Vector2 RadianToVector2(float radian, float length)
    {
        return RadianToVector2(radian) * length;
    }

    /// <summary>
    /// Converts degrees to radians first, so 90 gives about (0, 1); the overload with length below
    /// scales the same unit vector.
    /// </summary>
    public static Vector2 DegreeToVector2(float degree)
    {
        return RadianToVector2(degree * Mathf.Deg2Rad);
    }

    public static Vector2 DegreeToVector2(float degree, float length)
    {
        return RadianToVector2(degree * Mathf.Deg2Rad) * length;
    }

    /// <summary>
    /// Rotation about the y axis only, offset by -90: angle 90 gives (0, 0, 0) and angle 180 gives
    /// (0, 90, 0).
    /// </summary>
    public static Vector3 AngleToEulerAngles(float angle)
    {
        return Vector3.up * (angle - 90);
    }

    /// <summary>
    /// Measured from +y toward +x, not from +x like DegreeToVector2. (1, 1) gives 45, (-1, 1) gives
    /// -45 and (1, -1) gives 135. The range is (-90, 270]; y == 0 gives 90 for positive x, 270 for
    /// negative x and 180 when x is also 0.
    /// </summary>
    public static float Vector2ToDegree(Vector2 vec)
    {
        if (vec.y > 0)
        {
            return Mathf.Atan(vec.x / vec.y) * Mathf.Rad2Deg;
        }
        else if (vec.y == 0)
        {
            if (vec.x > 0) return 90;
            if (vec.x < 0) return 270;
            return Mathf.Atan(0) * Mathf.Rad2Deg + 180;
        }
        else
        {
            // For negative y, Atan lands in (-90, 90) and adding 180 moves it into (90, 270); (-1,
            // -1) gives 45 + 180 = 225.
            return Mathf.Atan(vec.x / vec.y) * Mathf.Rad2Deg + 180;
        }
    }

    /// <summary>
    /// Uses x and z and ignores height, so the result is a heading on the ground plane, 0 toward +z
    /// and 90 toward +x.
    /// </summary>
    public static float Vector3ToDegree(Vector3 vec)
    {
        return Vector2ToDegree(new Vector2(vec.x, vec.z));
    }

    /// <summary>
    /// Normalizing before clearing y does not change the angle, because only the ratio of x to z
    /// matters; equal points give a zero vector, which Vector2ToDegree maps to 180.
    /// </summary>
    public static float GetDegreeFromVectors(Vector3 sour, Vector3 desc)
    {
        Vector3 dir = (desc - sour).normalized;
        dir.y = 0;
        return Vector3ToDegree(dir);
    }

    #endregion

    #region mesh

    /// <summary>
    /// pos.x and pos.z are x coordinates and pos.y and pos.w are z coordinates; the corners are
    /// appended as (pos.x, pos.y), (pos.x, pos.w), (pos.z, pos.y), (pos.z, pos.w) at height y.
    /// </summary>
    public static void SetVerticesInfo(Vector4 pos, List<Vector3> vertices, float y = 0.0f)
    {
        vertices.Add(new Vector3(pos.x, y, pos.y));//0
        vertices.Add(new Vector3(pos.x, y, pos.w));//1
        vertices.Add(new Vector3(pos.z, y, pos.y));//2
        vertices.Add(new Vector3(pos.z, y, pos.w));//3
    }

    /// <summary>
    /// oldcount must be the vertex count before this call, since the two triangles 0-1-2 and 2-1-3
    /// are offset by it: a quad added after one earlier quad passes 4 and gets 4-5-6 and 6-5-7. One
    /// forward normal per corner keeps normals as long as vertices.
    /// </summary>
    public static void SetVerticesInfoXZ(Vector4 pos, List<Vector3> vertices, List<int> triangles, List<Vector3> normals, int oldcount, float y = 0.0f)
    {
        SetVerticesInfo(pos, vertices, y);

        triangles.Add(oldcount + 0);
        triangles.Add(oldcount + 1);
        triangles.Add(oldcount + 2);
        triangles.Add(oldcount + 2);
        triangles.Add(oldcount + 1);
        triangles.Add(oldcount + 3);

        normals.Add(Vector3.forward);
        normals.Add(Vector3.forward);
        normals.Add(Vector3.forward);
        normals.Add(Vector3.forward);
    }

    /// <summary>
    /// Adds UVs in the corner order of SetVerticesInfo, divided by texture size: pos (0, 0, 64, 32)
    /// on a 128 by 64 texture gives (0, 0), (0, 0.5), (0.5, 0), (0.5, 0.5). A zero size adds
    /// nothing, which leaves uvs shorter than vertices.
    /// </summary>
    public static void SetUVInfo(Vector4 pos, float twidth, float theight, List<Vector2> uvs)
    {
        if (twidth == 0 || theight == 0) return;

        uvs.Add(new Vector2(pos.x / twidth, pos.y / theight));
        uvs.Add(new Vector2(pos.x / twidth, pos.w / theight));
        uvs.Add(new Vector2(pos.z / twidth, pos.y / theight));
        uvs.Add(new Vector2(pos.z / twidth, pos.w / theight));
    }

    /// <summary>
    /// Replaces uvs with six entries in the vertex order of SetVerticesInfoFor4, namely top-left,
    /// top-center, top-right, center, bottom-left, bottom-right, each divided by atlasSize.
    /// </summary>
    public static void SetUVInfoFor4(Rect rect, Vector2 atlasSize, ref Vector2[] uvs)
    {
        uvs = new Vector2[]{new Vector2(rect.xMin / atlasSize.x, rect.yMax / atlasSize.y),
                            new Vector2(rect.center.x / atlasSize.x, rect.yMax / atlasSize.y),
                            new Vector2(rect.xMax / atlasSize.x, rect.yMax / atlasSize.y),
                            new Vector2(rect.center.x / atlasSize.x, rect.center.y / atlasSize.y),
                            new Vector2(rect.xMin / atlasSize.x, rect.yMin / atlasSize.y),
                            new Vector2(rect.xMax / atlasSize.x, rect.yMin / atlasSize.y)
                            };
    }

    /// <summary>
    /// Builds a radial-fill quad from the six fixed points of SetVerticesInfoFor4 plus five moving
    /// edge points at indices 6 to 10. As fillAmount grows the moving points slide from top-center
    /// toward xMax, down the xMax edge, along yMin and up the xMin edge, or the other way round
    /// when inverse is set. All four ref arrays are replaced.
    /// </summary>
    public static void SetFillAmount(Rect vertRect, ref Vector3[] vertices, ref int[] triangles, ref Vector3[] normals,
                                    Rect uvRect, Vector2 atlasSize, ref Vector2[] uvs, float fillAmount, bool inverse = false)
    {
        // A fillAmount of 1 is a full turn, so 0.25 gives 90. Mathf.Lerp clamps its t, so above 1
        // every point reaches its end and the fill is full, while 0 or less leaves every fill
        // triangle flat.
        float angle = fillAmount * 360.0f;

        #region uv init
        Vector2 v1 = new Vector2(uvRect.xMin / atlasSize.x, uvRect.yMax / atlasSize.y);
        Vector2 v2 = new Vector2(uvRect.center.x / atlasSize.x, uvRect.yMax / atlasSize.y);
        Vector2 v3 = new Vector2(uvRect.xMax / atlasSize.x, uvRect.yMax / atlasSize.y);
        Vector2 v4 = new Vector2(uvRect.center.x / atlasSize.x, uvRect.center.y / atlasSize.y);
        Vector2 v5 = new Vector2(uvRect.xMin / atlasSize.x, uvRect.yMin / atlasSize.y);
        Vector2 v6 = new Vector2(uvRect.xMax / atlasSize.x, uvRect.yMin / atlasSize.y);

        // tv1 to tv5 are the UVs of the moving points, each kept in step with its vertex vv11,
        // vv13, vv17, vv15 or vv19 so the texture stays aligned as they slide.
        Vector3 tv1 = (Vector3)v1;
        Vector3 tv2 = (Vector3)v2;
        Vector3 tv3 = (Vector3)v5;
        Vector3 tv4 = (Vector3)v3;
        Vector3 tv5 = (Vector3)v6;
        #endregion

        #region vert init
        Vector3 vv1 = new Vector3(vertRect.xMin, 0, vertRect.yMax);
        Vector3 vv2 = new Vector3(vertRect.center.x, 0, vertRect.yMax);
        Vector3 vv3 = new Vector3(vertRect.xMax, 0, vertRect.yMax);
        Vector3 vv4 = new Vector3(vertRect.center.x, 0, vertRect.center.y);
        Vector3 vv5 = new Vector3(vertRect.xMin, 0, vertRect.yMin);
        Vector3 vv6 = new Vector3(vertRect.xMax, 0, vertRect.yMin);

        Vector3 vv11 = vv1;
        Vector3 vv13 = vv2;
        Vector3 vv15 = vv3;
        Vector3 vv17 = vv5;
        Vector3 vv19 = vv6;
        #endregion

        if (inverse == true)
        {
            #region uv's settings for inverse
            // Same pairing of center, fixed corner and moving point as the non-inverse list, with
            // the moving point listed first.
            triangles = new int[15] {
                6, 1, 3,
                7, 2, 3,
                9, 5, 3,
                10, 4, 3,
                8, 0, 3
            };

            tv1 = (Vector3)v2;
            tv2 = (Vector3)v3;
            tv3 = (Vector3)v1;
            tv4 = (Vector3)v6;
            tv5 = (Vector3)v5;

            // In inverse mode each moving point starts one corner further round, so the sweep runs
            // from top-center toward xMin, down the xMin edge, along yMin and up the xMax edge.
            vv11 = vv2;
            vv13 = vv3;
            vv15 = vv6;
            vv17 = vv1;
            vv19 = vv5;

            if (angle > 0)
            {
                tv1.x = Mathf.Lerp(uvRect.center.x / atlasSize.x, uvRect.xMin / atlasSize.x, angle / 45.0f);
                tv1.y = uvRect.yMax / atlasSize.y;

                vv11.x = Mathf.Lerp(vertRect.center.x, vertRect.xMin, angle / 45.0f);
                vv11.z = vertRect.yMax;
            }

            if (angle > 45)
            {
                float diff = angle - 45.0f;
                tv3.x = uvRect.xMin / atlasSize.x;
                tv3.y = Mathf.Lerp(uvRect.yMax / atlasSize.y, uvRect.yMin / atlasSize.y, diff / 90.0f);

                vv17.x = vertRect.xMin;
                vv17.z = Mathf.Lerp(vertRect.yMax, vertRect.yMin, diff / 90.0f);
            }

            if (angle > 135)
            {
                float diff = angle - 135.0f;
                tv5.x = Mathf.Lerp(uvRect.xMin / atlasSize.x, uvRect.xMax / atlasSize.x, diff / 90.0f);
                tv5.y = uvRect.yMin / atlasSize.y;

                vv19.x = Mathf.Lerp(vertRect.xMin, vertRect.xMax, diff / 90.0f);
                vv19.z = vertRect.yMin;
            }

            if (angle > 225)
            {
                float diff = angle - 225.0f;
                tv4.x = uvRect.xMax / atlasSize.x;
                tv4.y = Mathf.Lerp(uvRect.yMin / atlasSize.y, uvRect.yMax / atlasSize.y, diff / 90.0f);

                vv15.x = vertRect.xMax;
                vv15.z = Mathf.Lerp(vertRect.yMin, vertRect.yMax, diff / 90.0f);
            }

            if (angle > 315)
            {
                float diff = angle - 315.0f;
                tv2.x = Mathf.Lerp(uvRect.xMax / atlasSize.x, uvRect.center.x / atlasSize.x, diff / 45.0f);
                tv2.y = uvRect.yMax / atlasSize.y;

                vv13.x = Mathf.Lerp(vertRect.xMax, vertRect.center.x, diff / 45.0f);
                vv13.z = vertRect.yMax;
            }
            #endregion
        }
        else
        {
            #region uv's settings for non-inverse
            // Each triangle joins the center (3), a fixed corner and a moving point that starts on
            // that corner, so it stays flat until the angle reaches its segment.
            triangles = new int[15] {
                3, 0, 6,
                1, 7, 3,
                3, 2, 9,
                3, 5, 10,
                4, 8, 3 };

            // Segments follow the edges, 45 for each half of the top edge and 90 for each side.
            // For fillAmount 0.25 (90), vv13 reaches xMax (t = 2 clamps to 1) and vv15 sits
            // halfway down the xMax side (t = 0.5), while the later points stay on their corners.
            if (angle > 0)
            {
                tv2.x = Mathf.Lerp(uvRect.center.x / atlasSize.x, uvRect.xMax / atlasSize.x, angle / 45.0f);
                tv2.y = uvRect.yMax / atlasSize.y;

                vv13.x = Mathf.Lerp(vertRect.center.x, vertRect.xMax, angle / 45.0f);
                vv13.z = vertRect.yMax;
            }

            if (angle > 45)
            {
                float diff = angle - 45.0f;
                tv4.x = uvRect.xMax / atlasSize.x;
                tv4.y = Mathf.Lerp(uvRect.yMax / atlasSize.y, uvRect.yMin / atlasSize.y, diff / 90.0f);

                vv15.x = vertRect.xMax;
                vv15.z = Mathf.Lerp(vertRect.yMax, vertRect.yMin, diff / 90.0f);
            }

            if (angle > 135)
            {
                float diff = angle - 135.0f;
                tv5.x = Mathf.Lerp(uvRect.xMax / atlasSize.x, uvRect.xMin / atlasSize.x, diff / 90.0f);
                tv5.y = uvRect.yMin / atlasSize.y;

                vv19.x = Mathf.Lerp(vertRect.xMax, vertRect.xMin, diff / 90.0f);
                vv19.z = vertRect.yMin;
            }

            if (angle > 225)
            {
                float diff = angle - 225.0f;
                tv3.x = uvRect.xMin / atlasSize.x;
                tv3.y = Mathf.Lerp(uvRect.yMin / atlasSize.y, uvRect.yMax / atlasSize.y, diff / 90.0f);

                vv17.x = vertRect.xMin;
                vv17.z = Mathf.Lerp(vertRect.yMin, vertRect.yMax, diff / 90.0f);
            }

            if (angle > 315)
            {
                float diff = angle - 315.0f;
                tv1.x = Mathf.Lerp(uvRect.xMin / atlasSize.x, uvRect.center.x / atlasSize.x, diff / 45.0f);
                tv1.y = uvRect.yMax / atlasSize.y;

                vv11.x = Mathf.Lerp(vertRect.xMin, vertRect.center.x, diff / 45.0f);
                vv11.z = vertRect.yMax;
            }
            #endregion
        }
        uvs = new Vector2[] {
            v1, v2, v3, v4, v5, v6,
            (Vector2)tv1, (Vector2)tv2, (Vector2)tv3,
            (Vector2)tv4, (Vector2)tv5
        };

        // vv17 comes before vv15 so that index 8 pairs with tv3 and index 9 with tv4 in uvs;
        // reordering either array breaks that match and the triangle indices.
        vertices = new Vector3[] {
            vv1, vv2, vv3, vv4, vv5, vv6,
            vv11, vv13, vv17, vv15, vv19
            };
        // One forward normal per vertex, so normals has the same length as vertices, 11.
        normals = new Vector3[vertices.Length];

        for (int i = 0; i < normals.Length; i++)
        {
            normals[i] = Vector3.forward;
        }
    }

    /// <summary>
    /// Replaces vertices with six points at height y, with rect y mapped to z: the three top-edge
    /// points, the center, then the two bottom corners.
    /// </summary>
    public static void SetVerticesInfoFor4(Rect rect, ref Vector3[] vertices, float y = 0.0f)
    {
        vertices = new Vector3[] {
            new Vector3(rect.xMin, y, rect.yMax),//0
            new Vector3(rect.center.x, y, rect.yMax),//1
            new Vector3(rect.xMax, y, rect.yMax),//2
            new Vector3(rect.center.x, y, rect.center.y),//3
            new Vector3(rect.xMin, y, rect.yMin),//4
            new Vector3(rect.xMax, y, rect.yMin)//5
            };
    }

    public static void SetVerticesInfoFor4(Rect rect, ref Vector3[] vertices, ref int[] triangles, ref Vector3[] normals, int oldcount, float y = 0.0f)
    {
        SetVerticesInfoFor4(rect, ref vertices, y);
        // Five triangles fan around the center (3): the two halves of the top edge, then the xMax
        // side, the bottom and the xMin side, the same layout SetFillAmount fills.
        triangles = new int[15] {
            0, 1, 3,
            1, 2, 3,
            3, 2, 5,
            5, 4, 3,
            4, 0, 3 };

        normals = new Vector3[vertices.Length];

        for (int i = 0; i < normals.Length; i++)
        {
            normals[i] = Vector3.forward;
        }
    }
    #endregion

    #region component

    /// <summary>
    /// Returns the component of type T already on this object, and adds one only when none is
    /// found, so repeated calls do not stack duplicates.
    /// </summary>
    public static T GetOrAddComponent<T>(this Transform trans) where T : Component
    {
        T com = trans.GetComponent<T>();
        if (com == null)
        {
            com = trans.gameObject.AddComponent<T>();
        }
        return com;
    }

    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        if (com == null)
        {
            com = go.AddComponent<T>();
        }
        return com;
    }

    #endregion

    #region transform
    /// <summary>
    /// Depth-first search: Find checks direct children first, then each child subtree in order; the
    /// first match wins, and null means no descendant has that name.
    /// </summary>
    public static Transform FindDeepChild(this Transform aParent, string aName)
    {
        var result = aParent.Find(aName);
        if (result != null)
            return result;
        foreach (Transform child in aParent)
        {
            result = child.FindDeepChild(aName);
            if (result != null)
                return result;
        }
        return null;
    }
    #endregion

    #region navmesh

    /// <summary>
    /// Returns target when it is close enough or when a NavMesh raycast from source reaches it
    /// unblocked; otherwise it returns the point where the ray hit the NavMesh edge.
    /// </summary>
    public static Vector3 GetEnableMovePosition(Vector3 source, Vector3 target, float size = 1.0f)
    {
        float distance = (target - source).sqrMagnitude;
        // size is compared with the squared distance, so size 4 accepts targets up to 2 units away
        // and the default 1 accepts targets up to 1 unit away.
        if (size >= distance)
        {
            return target;
        }

        UnityEngine.AI.NavMeshHit hit;

        //navmesh raycast
        if (UnityEngine.AI.NavMesh.Raycast(source, target, out hit, UnityEngine.AI.NavMesh.AllAreas))
        {
            Debug.Log("Ray" + hit.position);
            return hit.position;
        }

        return target;
    }

    /// <summary>
    /// Linear search over the NavMesh agent type settings, comparing names exactly.
    /// </summary>
    public static int GetNavMeshAgentTypeIDFromName(string name)
    {
        int count = UnityEngine.AI.NavMesh.GetSettingsCount();

        for (int i = 0; i < count; i++)
        {
            var settings = UnityEngine.AI.NavMesh.GetSettingsByIndex(i);
            string settingsname = UnityEngine.AI.NavMesh.GetSettingsNameFromID(settings.agentTypeID);
            if (settingsname == name)
            {
                return settings.agentTypeID;
            }
        }

        // An unknown name also gives 0, which cannot be told apart from a real agent type whose ID
        // is 0.
        return 0;
    }

    #endregion

    /// <summary>
    /// Height is dropped so only ground distance counts, and the result is squared: (0, 5, 0) and
    /// (3, 0, 4) give 25, so compare it against squared ranges.
    /// </summary>
    public static float GetSqrDistanceByGame(Vector3 pos1, Vector3 pos2)
    {
        pos1.y = 0;
        pos2.y = 0;

        return (pos1 - pos2).sqrMagnitude;
    }
    #region json array
    /// <summary>
    /// Removes exactly the first and last character, so "[1,2]" gives "1,2"; it does not check that
    /// they are brackets, and input shorter than two characters throws.
    /// </summary>
    public static string StripArrayJson(string json)
    {
        json = json.Remove(0, 1);
        json = json.Remove(json.Length - 1, 1);
        return json;
    }
    #endregion
}

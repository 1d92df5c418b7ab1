/*
 * Stores per-animation vertex frames for a mesh and packs them into an int array so the asset
 * stays small. Compression flattens verties in animation-then-frame order and records the frame
 * count of each animation and the per-frame vertex count. It then encodes each vertex at 0.01
 * precision with a sign bit per axis: into one int when every vertex fits, otherwise into a long
 * split across two ints. Decompression undoes the encoding using the stored useLongCompress flag
 * and rebuilds verties by slicing the flat list with eachAnimCount and eachFrameVertieCount.
 * Compression must run before Decompression, and on success each clears the form it read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class AnimData : ScriptableObject
{
    //是否使用压缩
    public static bool useZipCompress; 
    //顶点数据的压缩坐标系范围
    public static float max;
    public static float min = 10;

    public List<string> animNames = new List<string>();
    //无压缩状态,使用此List
    public List<List<Vector3[]>> verties = new List<List<Vector3[]>>();

    /// <summary>
    /// Used in the shown code only to label warning and error log messages.
    /// </summary>
    public string iFishType;
    public Vector2[] uv = null;
    public int[] triangles = null;

    public List<WrapMode> wrapModes = new List<WrapMode>();

    public List<float> time = new List<float>();
    
    //有压缩状态,使用下面属性
    public int eachFrameVertieCount = 0;
    /// <summary>
    /// Packed output: one int per vertex in the int layout, or two ints per vertex (low half of a
    /// long, then high half) in the long layout.
    /// </summary>
    public int[] allComVerties;

    /// <summary>
    /// Scratch flat list of every vertex of every frame, shared by both methods and cleared after
    /// each use.
    /// </summary>
    private List<Vector3> allVerties = new List<Vector3>();
    //压缩顶点 时使用：记录分动作数据
    public List<int> eachAnimCount = new List<int>();
    //int 对应 10 位 maxextent(max=100)
    //3*11=33位 不够用，long 中42位，第一位用作符号位，共43位
    [SerializeField]
    private bool useLongCompress = false;
    /// <summary>
    /// Precondition: every frame of every animation has the same vertex count, because only one
    /// count is kept for slicing later.
    /// </summary>
    public void Compression()
    {

        for (int i = 0; i < verties.Count; i++)
        {
            // Appended without clearing, so the list holds one entry per animation only if it
            // starts empty.
            eachAnimCount.Add(verties[i].Count);
            for (int j = 0; j < verties[i].Count; j++)
            {
                allVerties.AddRange(verties[i][j]);
                // Overwritten for each frame, so the last frame's length is the value kept.
                eachFrameVertieCount = verties[i][j].Length;
            }
        }

        // The frames now exist only in allVerties, so verties is empty until Decompression
        // rebuilds it.
        verties.Clear();

        //压缩动作
        //声明一个临时的在压缩了的结构中存储值的变量
        List<int> arrCompVertex = new List<int>();

        float tempx = 0.0f;
        float tempy = 0.0f;
        float tempz = 0.0f;

        foreach (Vector3 allVerty in allVerties)
        {
            // The int layout holds magnitudes up to 1023 hundredths for x and y and 511 for z. A
            // single vertex beyond that switches the whole set to the long layout, and this method
            // only ever sets the flag to true.
            if(Math.Abs(allVerty.x*100)>1023 || Math.Abs(allVerty.y*100)>1023|| Math.Abs(allVerty.z*100) > 511)
            {
                useLongCompress = true;
                if(Math.Abs(allVerty.x * 100)>512 && Math.Abs(allVerty.x*100)>tempx)
                {
                    tempx = Math.Abs(allVerty.x * 100);
                }
                if (Math.Abs(allVerty.y * 100) > 512 && Math.Abs(allVerty.y * 100) > tempy)
                {
                    tempy = Math.Abs(allVerty.y * 100);
                }
                if (Math.Abs(allVerty.z * 100) > 512 && Math.Abs(allVerty.z * 100) > tempz)
                {
                    tempz = Math.Abs(allVerty.z * 100);
                }
            }
        }
        //使用long压缩
        if (useLongCompress)
        {
            List<long> arrCompVertexLong = new List<long>();
            foreach (Vector3 allVerty in allVerties)
            {
                //11位存储小数
                //符号位(1) + 11位存储小数点前面int + 10位存储小数点后面整数int（总共22位）
                //塞到一个Int里面
                long c = 0;
                // Rounds the magnitude: 0.005 away from zero, then truncation; e.g. -1.236 is
                // stored as sign and 124.
                float a = (allVerty.x + (allVerty.x < 0 ? -0.005f : 0.005f));
                // Long layout: x and y are 22-bit fields with the sign in bit 21, leaving 21 bits
                // of magnitude.
                if (allVerty.x < 0)
                {
                    c = 0x200000;
                    a *= -1;
                }
                c |= ((long)(a * 100));
                long f = 0;
                float d = (allVerty.y + (allVerty.y < 0 ? -0.005f : 0.005f));
                if (allVerty.y < 0)
                {
                    f = 0x200000;
                    d *= -1;
                }
                f |= ((long)(d * 100));
                long h = 0;
                float e = (allVerty.z + (allVerty.z < 0 ? -0.005f : 0.005f));
                if (allVerty.z < 0)
                {
                    h = 0x80000L;
                    e *= -1;
                }
                h |= ((long)(e * 100));

                // x fills bits 42–63 with its sign in bit 63, y fills bits 20–41, and z fills bits
                // 0–19 with its sign in bit 19.
                long k = (c << 42) | (f << 20) | (h);
                arrCompVertexLong.Add(k);
            }

            //改的意思为：保持这个“数组的方式上不变” 
            long[] allComVertiesLong = arrCompVertexLong.ToArray();
            // Each long is split into two ints so that allComVerties keeps its int[] type;
            // ConvertIntToLongArray rejoins the halves.
            allComVerties = ConvertLongToIntArray(allComVertiesLong);
            allVerties.Clear();
            arrCompVertexLong.Clear();
        }
        else//使用压缩（10 + 10 +9）
        {
            foreach (Vector3 allVerty in allVerties)
            {
                int c = 0;
                float a = (allVerty.x + (allVerty.x < 0 ? -0.005f : 0.005f));
                if (allVerty.x < 0)
                {
                    // Int layout: x is an 11-bit field with its sign in bit 10, shifted to bits
                    // 21–31, so a negative x also sets the int's own sign bit.
                    c = 0x400;
                    a *= -1;
                }
                c |= ((int)(a * 100));
                int f = 0;
                float d = (allVerty.y + (allVerty.y < 0 ? -0.005f : 0.005f));
                if (allVerty.y < 0)
                {
                    f = 0x400;
                    d *= -1;
                }
                f |= ((int)(d * 100));
                int h = 0;
                float e = (allVerty.z + (allVerty.z < 0 ? -0.005f : 0.005f));
                if (allVerty.z < 0)
                {
                    h = 0x200;
                    e *= -1;
                }
                h |= ((int)(e * 100));

                // Example: (0.5, -0.25, 0.1) gives c = 50, f = 0x400 | 25 = 1049 and h = 10, so k
                // = 104857600 + 1074176 + 10 = 105931786.
                int k = (c << 21) | (f << 10) | (h);
                arrCompVertex.Add(k);

            }

            //改的意思为：保持这个“数组的方式上不变” 
            allComVerties = arrCompVertex.ToArray();
            allVerties.Clear();
            arrCompVertex.Clear();

        }
    }
    /// <summary>
    /// Rebuilds verties from the packed ints using eachAnimCount and eachFrameVertieCount, then
    /// drops the packed data. useLongCompress is serialized with the packed data, so a loaded asset
    /// is read in the layout it was packed with.
    /// </summary>
    public void Decompression()
    {
        // The empty-data check applies only when useZipCompress is false.
        if(!useZipCompress)
        {
            if (allComVerties == null || allComVerties.Length == 0)
            {
                Debug.LogWarning("鱼" + iFishType + "缺少压缩数据 ");
                return;
            }
        }
        // Any exception while unpacking or slicing is logged with iFishType and swallowed, which
        // leaves verties holding whatever was added before the failure.
        try
        {
            allVerties.Clear();
            if (useLongCompress)
            {
                long[] comLong = ConvertIntToLongArray(allComVerties);
                foreach (long com in comLong)
                {
                    // The arithmetic shift copies bit 63 downward, so bit 21 of xceil still holds
                    // x's sign, and the mask keeps only the 21 magnitude bits.
                    long xceil = com >> 42;
                    long a = (xceil & 0x1FFFFFL);
                    if ((xceil & 0x200000L) > 0)
                    {
                        a *= -1L;
                    }
                    // 22-bit field: bit 21 is the sign and the low 21 bits are the magnitude.
                    long yceil = (com >> 20) & 0x3FFFFF;//防止符号为和进位
                    long d = (yceil & 0x1FFFFF);
                    if (yceil >>21 == 1)
                    {
                        d *= -1;
                    }
                    // 20-bit field: bit 19 is the sign and the low 19 bits are the magnitude.
                    long zceil = com & 0xFFFFF;//防止符号为和进位
                    long f = (zceil & 0x7FFFF);
                    if (zceil >>19 == 1)
                    {
                        f *= -1;
                    }
                    Vector3 vc = new Vector3(a / 100.0f, d / 100.0f, f / 100.0f);

                    allVerties.Add(vc);
                }
                allComVerties = null;

            }
            else
            {
                for (int i = 0; i < allComVerties.Length; i++)
                {
                    int temp = 0;
                    temp = allComVerties[i];
                    // For a negative x the shift sign-extends, but bit 10 of xceil is still the
                    // stored sign, and the 1023 mask drops the extension. Example: 105931786 >> 21
                    // = 50, and (105931786 >> 10) & 0x7FF = 1049 decodes to y = -25. The low 10
                    // bits give z = 10, so the vertex is (0.5, -0.25, 0.1).
                    int xceil = (temp) >> 21;
                    int a = (xceil & 1023);
                    if ((xceil & 1024) > 0)
                    {
                        a *= -1;
                    }
                    int yceil = ((temp) >> 10) & 0x7FF;//防止符号为和进位
                    int b = (yceil & 1023);
                    if (yceil >> (10) == 1)
                    {
                        b *= -1;
                    }
                    int zceil = temp & 0x3FF;//防止符号为和进位
                    int c = (zceil & 0x1FF);
                    if (zceil >> (9) == 1)
                    {
                        c *= -1;
                    }
                    Vector3 vc = new Vector3(a / 100.0f, b / 100.0f, c / 100.0f);
                    allVerties.Add(vc);
                }
                allComVerties = null;
            }
            // Appends to verties. Example: eachAnimCount [2, 3] with 100 vertices per frame gives
            // animation 0 the ranges 0–99 and 100–199, and animation 1 the ranges 200–299, 300–399
            // and 400–499.
            int beginSize = 0;
            for (int i = 0; i < eachAnimCount.Count; i++)
            {
                verties.Add(new List<Vector3[]>());
                for (int j = 0; j < eachAnimCount[i]; j++)
                {
                    verties[i].Add(allVerties.GetRange(beginSize, eachFrameVertieCount).ToArray());
                    beginSize += eachFrameVertieCount;
                }
            }
            allVerties.Clear();
        }
        catch (Exception ex)
        {
            Debug.LogError("鱼" + iFishType + "异常错误=" + ex.Message);
        }
    }
    /// <summary>
    /// Writes each int least significant byte first; a null array gives null.
    /// </summary>
    private static byte[] ConvertIntToByteArray(int[] source)//int数组转byte数组
    {
        if (source == null)
            return null;
        byte[] result = new byte[source.Length * 4];
        for (int i = 0; i < source.Length; ++i)
        {
            result[i * 4] = (byte)((source[i]) & 0xFF);
            result[i * 4 + 1] = (byte)((source[i] & 0xFF00) >> 8);
            result[i * 4 + 2] = (byte)((source[i] & 0xFF0000) >> 16);
            result[i * 4 + 3] = (byte)(((uint)(source[i] & 0xFF000000)) >> 24);
        }
        return result;

    }

    /// <summary>
    /// Writes each long least significant byte first, eight bytes per value; a null array gives
    /// null.
    /// </summary>
    private static byte[] ConvertLongToByteArray(long[] source)//long数组转byte数组
    {
        if (source == null)
            return null;
        byte[] result = new byte[source.Length * 8];
        for (int i = 0; i < source.Length; ++i)
        {
            result[i * 8] = (byte)((source[i]) & 0xFF);
            result[i * 8 + 1] = (byte)((source[i] & 0xFF00) >> 8);
            result[i * 8 + 2] = (byte)((source[i] & 0xFF0000) >> 16);
            result[i * 8 + 3] = (byte)(((ulong)(source[i] & 0xFF000000)) >> 24);
            result[i * 8 + 4] = (byte)(((ulong)(source[i] & 0xFF00000000)) >> 32);
            result[i * 8 + 5] = (byte)(((ulong)(source[i] & 0xFF0000000000)) >> 40);
            result[i * 8 + 6] = (byte)(((ulong)(source[i] & 0xFF000000000000)) >> 48);
            result[i * 8 + 7] = (byte)((source[i] >> 56) & 0xFF);
        }
        return result;

    }

    //byte数组转int数组
    private static int[] ConvertByteToIntArray(byte[] source)
    {
        if (source == null)
            return null;
        // Reads each 4-byte group with BitConverter.ToInt32, so byte order follows the platform;
        // bytes after the last full group are ignored.
        int[] result = new int[source.Length / 4];
        byte[] byte_result = new byte[4];
        for (int i = 0; i < source.Length - 3; i = i + 4)
        {
            byte_result[0] = source[i];
            byte_result[1] = source[i + 1];
            byte_result[2] = source[i + 2];
            byte_result[3] = source[i + 3];
            result[i / 4] = System.BitConverter.ToInt32(byte_result, 0);
        }
        return result;
    }
    //byte数组转long数组
    private static long[] ConvertByteToLongArray(byte[] source)
    {
        if (source == null)
            return null;
        // Reads each 8-byte group with BitConverter.ToInt64; bytes after the last full group are
        // ignored.
        long[] result = new long[source.Length / 8];
        byte[] byte_result = new byte[8];
        for (int i = 0; i < source.Length - 7; i = i + 8)
        {
            byte_result[0] = source[i];
            byte_result[1] = source[i + 1];
            byte_result[2] = source[i + 2];
            byte_result[3] = source[i + 3];
            byte_result[4] = source[i + 4];
            byte_result[5] = source[i + 5];
            byte_result[6] = source[i + 6];
            byte_result[7] = source[i + 7];
            result[i / 8] = System.BitConverter.ToInt64(byte_result, 0);
        }
        return result;
    }
    //将Int数组保存数组转换成long存储，写到文件里
    private static long[] ConvertIntToLongArray(int[] source)
    {
        if (source == null)
            return null;
        // Pairs consecutive ints as low half then high half; an odd final int is dropped.
        long[] result = new long[source.Length / 2];
        for (int i = 0; i < source.Length - 1; i = i + 2)
        {
            // Masking the low int with 0xFFFFFFFFL stops a negative low half from sign-extending
            // into the high 32 bits.
            result[i / 2] = (source[i] & 0xFFFFFFFFL) | ((long)source[i + 1]) << 32;
        }
        return result;
    }
    //上面long数组保存
    private static int[] ConvertLongToIntArray(long[] source)
    {
        if (source == null)
            return null;
        // Inverse of ConvertIntToLongArray: low 32 bits first, then high 32 bits.
        int[] result = new int[source.Length * 2];
        for (int i = 0; i < source.Length; i++)
        {
            result[i * 2] = (int)(source[i] & 0xFFFFFFFF);
            result[i * 2 + 1] = (int)((source[i] >> (32)) & 0xFFFFFFFF);
        }
        return result;
    }
}

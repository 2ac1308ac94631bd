/*
 * Start shows an out parameter replacing a preset value, and IOTest writes an int and a float to a
 * file with BitConverter, then reads them back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Test03_v2 : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        int i = 5;
        // The out parameter discards the 5, so Test02 logs 10 and Start logs 10 again.
        Test02(out i);
        Debug.Log(i);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void IOTest()
    {
        string FilePath = "d:\\test.txt";

        int pos = 0;

        int a = 100;
        float b = 2.34f;

        byte[] buffer = new byte[256];


        byte[] temp = System.BitConverter.GetBytes(a);
        temp.CopyTo(buffer, pos);
        // Four bytes per int or float keeps writer and reader offsets in step: a at 0, b at 4.
        pos = pos + 4;

        temp = System.BitConverter.GetBytes(b);
        temp.CopyTo(buffer, pos);
        pos = pos + 4;

        File.WriteAllBytes(FilePath, buffer);


        //读取buffer
        if (File.Exists(FilePath))
        {
            int pos0 = 0;
            buffer = new byte[256];
            buffer = File.ReadAllBytes(FilePath);

            int a0 = System.BitConverter.ToInt32(buffer, pos0);
            pos0 = pos0 + 4;
            float b0 = System.BitConverter.ToSingle(buffer, pos0);
            Debug.Log(a0);
            Debug.Log(b0);
        }


}

void Test02 (out int a){
        a = 10;
        Debug.Log(a);
    }
}

/*
 * Groups integer size constants for named message fields under one class so other code can refer
 * to them by name; nothing in the class uses or checks them itself.
 */
using UnityEngine;

public class MsgLen
{
    private const string TAG = "MsgLen ";

    //获取SzUserToken值
    public const int szUserToken = 16;
    //获取SzMac值
    public const int szMac = 20; 
    //获取SzVersion值
    public const int szVersion = 16;

    public const int openId = 52;
    public const int openKey = 200;
    public const int payToken = 52;
    public const int pf = 100;
    public const int pfKey = 52;
    public const int sessionId = 16;
    public const int sessionType = 16;


    public const int phoneInfo = 160;
    public const int domain = 52;
}

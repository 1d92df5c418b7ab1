public class MsgType
{
    public const int VERSION_CHECK = 2;//版本号检测
    public const int USER_LOGIN = 3;//用户登录
    public const int GAME_START = 5;//游戏开始
    public const int RECEIVE_VIRTUAL_AWARD = 16;//领取虚拟物品
    public const int RECEIVE_REAL_AWARD = 17;//领取真实物品
    public const int GET_POPER_POINT = 18;//随机获取财神值
    public const int IOS_RECHARGE = 23;//U9支付请求
    public const int GET_ROOM_LIST_INFO = 25;//获取房间信息列表(斗牛专用)
    public const int USER_AUTHEN = 27;//用户实名制
    public const int SET_NICKNAME = 29;//修改昵称

    //斗牛游戏
    public const int AUTHEN_REQ_MSG = 225;//进入房间请求鉴权
    /// <summary>
    /// Request and response codes are not adjacent, for example 225 and 232.
    /// </summary>
    public const int AUTHEN_RES_MSG = 232;//服务器返回鉴权结果
    public const int SITDOWN_REQ_MSG = 226;//客户端请求坐下
    public const int SITDOWN_RES_MSG = 233;//服务器返回坐下结果
    public const int SHOUT_INFO_MSG = 231;//服务器通知喊话广播
    public const int GAME_BULL_NOTICE_MSG = 238;//通知胜率
    /// <summary>
    /// The UDP codes overlap the main codes, since 2 and 24 also appear above. They must be read in
    /// their own channel's context.
    /// </summary>
    public const int UDP_LOGIN_REQ_MSG = 1;//登录请求
    public const int UDP_LOGIN_RES_MSG = 2;//登录返回
    public const int UDP_USE_PROP_REQ = 24;//使用道具

}

-- Entry of `example game`: a DOTween value tween and an HTTP round trip through the mini-game
-- message center against the stand-in echo server (SERVER_URL, set by the host); then quit.
local tweenDone, replyDone = false, false
local function finish()
    if tweenDone and replyDone then GAME_QUIT = true end
end

CS.DoTweenTools.Tof(0, 10, 0.5, function(v)
    print(string.format("tween %.2f", v))
    if v == 10 and not tweenDone then
        tweenDone = true
        finish()
    end
end)

local M = CS.MiniGame_MessageCenterManager
print("message center key " .. M.netMsgCenterKey_Http_LB .. ", server " .. SERVER_URL)
M.CreateMsgCenter_Http("demo", SERVER_URL, SERVER_URL)
local msg = "hello from Lua"
local sent = M.SendMsg_HttpByBytes("demo", 1001, msg, function(act, result, text, bytes)
    print(("reply act=%d result=%d: %d bytes, ending %q"):format(act, result, #bytes, bytes:sub(-#msg)))
    replyDone = true
    finish()
end, nil, true, true)
print("sent " .. sent)

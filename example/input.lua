-- `example game example/input.lua`: the joystick, touch attack and tween effect reached from Lua.
-- The host presses and drags on the left (joystick) and then on the right (attack) of the screen.
local handler = {}
local moves, attacked, shaken = 0, false, false
local function finish()
    if moves > 0 and attacked and shaken then GAME_QUIT = true end
end

function handler:OnMove(dir)
    moves = moves + 1
    print(("joystick move %.2f %.2f, tweaking %s"):format(dir.x, dir.y, tostring(CS.CNJoystick.isJoystickTweaking())))
end
function handler:OnKey(key) print("joystick key " .. key) end
function handler:OnDown(point)
    print(("attack at %.2f %.2f %.2f"):format(point.x, point.y, point.z))
    attacked = true
    finish()
end
function handler:OnDrag(dir) print(("drag %.0f %.0f"):format(dir.x, dir.y)) end

local joy = CS.CNJoystick.instance
joy:RegisterHandlerLua(handler, "OnMove")
joy:RegisterKeyHandlerLua(handler, "OnKey")
CS.TouchAttack.instance:RegisterHandlerLua(handler, "OnDown", "OnDrag")

CS.TweenEffect.DOShakeScale(CS.CNJoystick.getGameObject(), 0.5, 10, function(go)
    print("shake done on " .. go.name .. ", scale " .. tostring(go.transform.localScale))
    shaken = true
    finish()
end, true, 90)

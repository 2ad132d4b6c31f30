/*
 * Builds an escape-room stage from three panels: the door, the room and the entrance. Only the
 * door panel is visible at first, and the From* buttons call manager methods of the same names to
 * switch between the panels. Item makes a pick-up button on a panel and a hidden pop-up under
 * Stage, and it assigns both to manager fields whose names are taken from the item name. Below
 * these is a strip of hidden inventory icons. Three of the icons can be dragged and have
 * colliders.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Hukuyama")]
        static void Hukuyama()
        {
            GameObject stage = StageFrame();
            var m = Obj("HukuyamaSceneManager").Add<HukuyamaSceneManager>();

            // Door starts visible and the room and entrance start hidden.
            GameObject door = Panel(stage, "DoorPanel"), room = Panel(stage, "RoomPanel", false);
            GameObject entrance = Panel(stage, "EntrancePanel", false);
            Button(door, "FromDoorToRoom", 0, -500, m, "FromDoorToRoom");
            Button(room, "FromRoomToDoor", -300, -500, m, "FromRoomToDoor");
            Button(room, "FromRoomToEntrance", 300, -500, m, "FromRoomToEntrance");
            Button(entrance, "FromEntranceToRoom", 0, -500, m, "FromEntranceToRoom");
            m.Set("_doorPanelObject", door).Set("_roomPanelObject", room).Set("_entrancePanelObject", entrance);
            // This character gets the default 100 x 100 collider, in the same way as the draggable
            // icons.
            Picture(room, "timeChara", "time_chara", 0, -250).gameObject.Box();

            // A pick-up opens its pop-up (Name + "ObjectOpen"); the pop-up's first child scales in and out.
            void Item(string name, GameObject panel, float x, float y, bool closes = true)
            {
                // Object name and method name are the same string, for example "HammerObjectOpen".
                GameObject pickUp = Button(panel, name + "ObjectOpen", x, y, m, name + "ObjectOpen");
                // The pop-up is a child of Stage and not of the panel, so hiding a room panel
                // doesn't hide a pop-up that is open.
                GameObject popup = Obj(name + "Object", stage, active: false);
                GameObject body = Panel(popup, name + "Popup");
                // The scale tween starts from zero and stays disabled.
                body.Tween<uTools.TweenScale>().from = Vector3.zero;
                if (closes) Button(body, name + "ObjectClose", 0, -300, m, name + "ObjectClose");
                // Lower-cases the first letter: "Hammer" gives the fields _hammerObject and
                // _hammerCollisionObject, and "DoorInput" gives _doorInputObject.
                string field = "_" + char.ToLower(name[0]) + name.Substring(1);
                m.Set(field + "Object", popup).Set(field + "CollisionObject", pickUp);
            }
            Item("Hammer", room, -300, 200);
            Item("Houki", room, 300, 200);
            Item("Password", room, 0, 400);
            // Death passes closes = false, so its pop-up has no close button.
            Item("Death", room, 0, 0, false);
            Item("Gunte", entrance, 0, 200);
            Item("DoorInput", door, 0, 200);

            // Inventory icons; the three that combine are dragged and touch.
            GameObject items = Obj("Items", stage, 0, -750);
            GameObject Icon(string name, float x)
            {
                // Each icon uses its own name as its texture name and starts hidden.
                GameObject g = Picture(items, name, name, x, 0, false).gameObject;
                g.Add<DragControlManager>();
                g.Box();
                return g;
            }
            // gunte is a plain picture with no drag component and no collider.
            m.Set("_itemHammerObject", Icon("hammer", -300)).Set("_itemHoukiObject", Icon("houki", -100))
                .Set("_itemHoukiStickObject", Icon("houki_stick", 100))
                .Set("_itemGunteObject", Picture(items, "gunte", "gunte", 300, 0, false).gameObject);
        }
    }
}

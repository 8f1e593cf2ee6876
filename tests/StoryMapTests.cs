using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// StoryMapManager, through the job that uses it: the story menu (MenuMain_Controller) enters the story
// world map at the player's node; at a node newly reached, once its story is over (GameStateManager's
// LateUpdate in the map mode), the map tells the server: enter_node, then scenario_info.
[Collection("Engine")]
public class StoryMapTests
{
    private static void Setup()
    {
        Scene.Start(typeof(StoryMapManager), typeof(GameStateManager));
        GameObject rig = new GameObject("StoryMap_Camera_Rig");   // the map camera's move dummy goes beside it
        Engine.MakePlaceholder("StoryMap_Camera", typeof(StoryMapCameraManager), c => c.transform.parent = rig.transform);
        TableManager.instance.LoadGameTable();
        // The stage sets the node the map enters: 201 is in node 2.
        UserManager.instance.GetStoryInfoOnServer.iStaticStageId = 201;   // a stage of node 2, which has no start story
        // Only a new node sends enter_node.
        UserManager.instance.GetStoryInfoOnServer.bNewNode = true;
    }

    private static List<NetProcManager.NetMessageType> Sent()
    {
        return Scene.Sent().Select(c => c.Key).ToList();
    }

    [Fact]
    public void EnteringTheMapAtANewNodeSendsEnterNodeThenScenarioInfoOnce()
    {
        Setup();
        Engine.Tap(Engine.MakePlaceholder("Menu_Story", typeof(MenuMain_Controller),
            c => ((MenuMain_Controller)c).MenuNumber = Game_Ui_Controller.SCROLL_TYPE.MENU_STORY));
        Engine.Run(0.5f);

        Assert.Equal(2, StoryMapManager.instance.GetNodeNumber());
        // Only these two messages are compared, in the order sent: enter_node first, then
        // scenario_info, each once.
        Assert.Equal(new[] { NetProcManager.NetMessageType.ENTER_NODE, NetProcManager.NetMessageType.SCENARIO_INFO },
                     Sent().Where(t => t == NetProcManager.NetMessageType.ENTER_NODE || t == NetProcManager.NetMessageType.SCENARIO_INFO));
        // The enter_node body names node 2.
        Assert.Contains("\"iNodeIdx\":2", Scene.Sent().First(c => c.Key == NetProcManager.NetMessageType.ENTER_NODE).Value);
    }

    [Fact]
    public void ComingBackForARebattleLeavesTheNewNodeForTheNextEntry()
    {
        Setup();
        Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_STORY_END_REBATTLE);
        Engine.Run(0.5f);

        // Coming back from a rebattle sends no enter_node and clears the rebattle flag.
        Assert.DoesNotContain(NetProcManager.NetMessageType.ENTER_NODE, Sent());
        Assert.False(StoryMapManager.instance.ReBattleValue);
    }
}

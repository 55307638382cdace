/*
 * Checks that AdjustRoom clamps roomState and that UpdateState shows the matching room and changes
 * the border animation.
 */
using UnityEngine;
using Xunit;

public class RoomTests : Play
{
    [Fact]
    public void AdjustRoomStaysWithinTheFourRoomsAndUpdateStateShowsTheCurrentOneAndFadesTheBorder()
    {
        Open("SceneSeven");
        var room = Script<EnviroState>();
        var border = Find("/Canvas/Border").GetComponent<Animator>();
        Do("wait 1.1");
        Assert.True(Shown("/Rooms/Room1"));
        Assert.False(Shown("/Rooms/Room3"));
        Assert.Equal("border", border.state);

        // Trace: -1 gives 0, then +3 gives 3 and +1 stays at 3, so the range is 0 to 3, and state
        // 3 shows Room4.
        room.AdjustRoom(-1);
        Assert.Equal(0, room.roomState);
        room.AdjustRoom(3);
        room.AdjustRoom(1);
        Assert.Equal(3, room.roomState);
        room.UpdateState();
        Do("wait 1.1");
        Assert.True(Shown("/Rooms/Room4"));
        Assert.False(Shown("/Rooms/Room1"));
        Assert.Equal("borderempty", border.state);
    }
}

using Xunit;

public class RoomTests : Play
{
    [Fact]
    public void AdjustRoomStaysWithinTheFourRoomsAndUpdateStateShowsTheCurrentOne()
    {
        Open("SceneSeven");
        var room = Script<EnviroState>();
        Do("wait 1.1");
        Assert.True(Shown("/Rooms/Room1"));
        Assert.False(Shown("/Rooms/Room3"));

        room.AdjustRoom(-1);
        Assert.Equal(0, room.roomState);
        room.AdjustRoom(3);
        room.AdjustRoom(1);
        Assert.Equal(3, room.roomState);
        room.UpdateState();
        Do("wait 1.1");
        Assert.True(Shown("/Rooms/Room4"));
        Assert.False(Shown("/Rooms/Room1"));
    }
}

using Xunit;

// the rules every job rests on: scripts know one another by tags such as Key_3
public class TagTests
{
    [Fact]
    public void A_tag_gives_its_kind_and_number()
    {
        Assert.Equal(3, Globals.GetNumberFromName("Key_3"));
        Assert.Equal("KEY", Globals.GetObjectFromName("Key_3"));
        // A name with no underscore gives -1 and the whole name in capitals.
        Assert.Equal(-1, Globals.GetNumberFromName("Untagged"));
        Assert.Equal("UNTAGGED", Globals.GetObjectFromName("Untagged"));
        // A part after the underscore that is no number also gives -1.
        Assert.Equal(-1, Globals.GetNumberFromName("Door_x"));
        Assert.Equal("DOOR", Globals.GetObjectFromName("Door_x"));
    }
}

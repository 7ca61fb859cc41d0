/*
 * Checks that TinyXmlReader walks a string tag by tag, giving opening tags with their trimmed text
 * and then closing tags, and that Read with a tag name stops at that tag's closing tag.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TinyXmlReaderTests
{
    [Fact]
    public void ReadsTagsAndTheirContentsInOrder()
    {
        var reader = new TinyXmlReader("<ranking><jugador> ana </jugador><puntos>120</puntos></ranking>");
        var seen = new List<string>();
        while (reader.Read())
            seen.Add((reader.isOpeningTag ? "" : "/") + reader.tagName + (reader.isOpeningTag ? "=" + reader.content : ""));
        // ranking has empty content because a child tag follows it directly, and the spaces around
        // ana are trimmed.
        Assert.Equal(new[] { "ranking=", "jugador=ana", "/jugador", "puntos=120", "/puntos", "/ranking" }, seen);
    }

    [Fact]
    public void ReadWithEndingTagStopsAtThatClosingTag()
    {
        var reader = new TinyXmlReader("<a><b>1</b><c>2</c></a><d>3</d>");
        reader.Read();
        var children = new List<string>();
        while (reader.Read("a"))
            if (reader.isOpeningTag)
                children.Add(reader.tagName + "=" + reader.content);
        Assert.Equal(new[] { "b=1", "c=2" }, children);
        // Once Read("a") has returned false at the closing a tag, a plain Read goes on to the next
        // tag, d.
        Assert.True(reader.Read());
        Assert.Equal("d", reader.tagName);
    }
}

using UnityEngine;
using Xunit;

public class Group3HeroTests
{
    [Fact]
    public void HeroWalksRightOnTheFloor()
    {
        Host.Reset();
        Kit.Floor();
        Hero h = Kit.Hero();
        Host.Axis("Horizontal", 1f);
        Host.Frame(30);
        Assert.True(h.isGrounded);
        Assert.True(h.rb.velocity.x > 5f);
        Assert.True(h.transform.position.x > 1f);
        Assert.Empty(Host.Errors);
    }
}

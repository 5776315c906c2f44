using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TermsTests
{
    [Fact]
    public void Md5SumIsLowercaseHexWithTwoDigitsAByte()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new MenuManager().Md5Sum("abc"));
    }
}

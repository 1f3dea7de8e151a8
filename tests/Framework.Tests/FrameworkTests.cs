using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using Xunit;

namespace Framework.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void GetPortOfUnknownNameThrowsUnknownPortName()
        {
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();

            var exception = Assert.ThrowsAny<FrameworkException>(() => framework.GetPort("NoSuchPort"));

            Assert.Equal(12006UL, exception.Code);
        }
    }
}

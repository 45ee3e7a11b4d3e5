using System;
using Pkham.Data.Model;
using Xunit;

namespace Pkham.Tests
{
    public class ModelTests
    {
        [Theory]
        [InlineData(null, "x", null, "Không được nhập trống người sử dụng")]
        [InlineData("a", null, null, "Bạn chưa nhập mật khẩu")]
        [InlineData("a", "x", "no-at.vn", "email không hợp lệ")]
        [InlineData("a", "x", "a@b", "email không hợp lệ")]
        public void NguoisudungRulesRejectWithTheirMessage(string nsd, string matkhau, string email, string message)
        {
            var user = new Nguoisudung { nsd = nsd, Matkhau = matkhau, email = email };
            Assert.Equal(message, Assert.Throws<Exception>(() => user.CheckValidate()).Message.Trim());
        }

        [Fact]
        public void NguoisudungRulesPassAndLimitTheName()
        {
            new Nguoisudung { nsd = "a", Matkhau = "x" }.CheckValidate();
            new Nguoisudung { nsd = "a", Matkhau = "x", email = "a.b@pk.vn" }.CheckValidate();
            new Nguoisudung { nsd = new string('a', 200), Matkhau = "x" }.CheckValidate();
            Assert.Throws<Exception>(() => new Nguoisudung { nsd = new string('a', 201), Matkhau = "x" }.CheckValidate());
        }
    }
}

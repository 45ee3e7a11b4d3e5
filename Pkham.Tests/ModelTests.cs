/*
 * Unit tests of the model classes' own validation; they need no database. Each rule is expected to
 * fail by throwing a plain Exception whose message names the problem. The Donvi cases push one
 * field at a time past its limit while the fields checked before it sit exactly at theirs.
 */
using System;
using Pkham.Data.Model;
using Xunit;

namespace Pkham.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Each row breaks one rule and keeps the others valid, so the message shows which check
        /// fired. Trim allows for padding around the message.
        /// </summary>
        [Theory]
        [InlineData(null, "x", null, "Không được nhập trống người sử dụng")]
        [InlineData("a", null, null, "Bạn chưa nhập mật khẩu")]
        [InlineData("a", "x", "no-at.vn", "email không hợp lệ")]
        public void NguoisudungRulesRejectWithTheirMessage(string nsd, string matkhau, string email, string message)
        {
            var user = new Nguoisudung { nsd = nsd, Matkhau = matkhau, email = email };
            Assert.Equal(message, Assert.Throws<Exception>(() => user.CheckValidate()).Message.Trim());
        }

        [Fact]
        public void NguoisudungRulesPassAndLimitTheName()
        {
            // A missing email passes, and the user name may reach 200 characters; at 201 the check
            // must throw.
            new Nguoisudung { nsd = "a", Matkhau = "x" }.CheckValidate();
            new Nguoisudung { nsd = "a", Matkhau = "x", email = "a.b@pk.vn" }.CheckValidate();
            new Nguoisudung { nsd = new string('a', 200), Matkhau = "x" }.CheckValidate();
            Assert.Throws<Exception>(() => new Nguoisudung { nsd = new string('a', 201), Matkhau = "x" }.CheckValidate());
        }

        [Fact]
        public void CatalogueRulesCheckOneField()
        {
            // DanhmucEntity must reject a missing Ma but accept a missing Ten, while DichvuEntity
            // is the other way round.
            Assert.Throws<Exception>(() => new DanhmucEntity { Ten = "a" }.Validate());
            new DanhmucEntity { Ma = "1" }.Validate();
            Assert.Throws<Exception>(() => new DichvuEntity { Ma = "1" }.Validate());
            new DichvuEntity { Ten = "Khám" }.Validate();
        }

        /// <summary>
        /// Each row sets the fields before the named one to their largest allowed length (100, 100,
        /// 15, 50, 50) and the named field one past it. An empty Madvi fails first. The last row
        /// holds every field at its limit and must pass.
        /// </summary>
        [Theory]
        [InlineData("", 1, 1, 1, 1, 1, "Mã đơn vị")]
        [InlineData("PK", 101, 1, 1, 1, 1, "Ten")]
        [InlineData("PK", 100, 101, 1, 1, 1, "Diachi")]
        [InlineData("PK", 100, 100, 16, 1, 1, "Sdt")]
        [InlineData("PK", 100, 100, 15, 51, 1, "Giamdoc")]
        [InlineData("PK", 100, 100, 15, 50, 51, "Ktt")]
        [InlineData("PK", 100, 100, 15, 50, 50, null)]
        public void DonviRulesLimitEachField(string madvi, int ten, int diachi, int sdt, int giamdoc, int ktt, string field)
        {
            var donvi = new Donvi { Madvi = madvi, Ten = new string('a', ten), Diachi = new string('a', diachi), Sdt = new string('1', sdt), Giamdoc = new string('a', giamdoc), Ktt = new string('a', ktt) };
            var error = Record.Exception(() => donvi.CheckValidate());
            if (field == null)
            {
                Assert.Null(error);
                // With only Madvi set, the other fields are null and must still pass, so the
                // length limits let null through.
                Assert.Null(Record.Exception(() => new Donvi { Madvi = madvi }.CheckValidate()));
            }
            else
            {
                // The message must start with the "loi:" prefix followed by the field's name.
                Assert.StartsWith("loi:" + field, error.Message);
            }
        }
    }
}

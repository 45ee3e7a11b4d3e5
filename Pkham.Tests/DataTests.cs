/*
 * Integration tests that run the Danhmuc and Hethong data classes against a live database and
 * assert on what they return. Most catalogue tests share SaveListDelete, which drives one save,
 * list and delete round through delegates. Catalogues scoped to a branch also check that rows
 * saved under PK01 stay hidden from PK02 and can't be deleted through it. Each test removes the
 * rows it created, but a failed assertion stops the test before cleanup and leaves them behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pkham.Data;
using Pkham.Data.Model;
using Xunit;

namespace Pkham.Tests
{
    /// <summary>
    /// The data library against the database that site.sh loads (schema.sql, seeded branch PK01 and account admin).
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test gets its own
        /// Danhmuc and Hethong objects.
        /// </summary>
        private readonly Danhmuc _danhmuc = new Danhmuc();
        private readonly Hethong _hethong = new Hethong();

        /// <summary>
        /// Save with no code gives a new code that the list then holds; a save with that code renames it; delete removes it.
        /// The list shows the note where the catalogue keeps one (note), else none.
        /// </summary>
        private static void SaveListDelete(Func<DanhmucEntity, string> save, Func<IEnumerable<DanhmucEntity>> list, Action<string> delete, string note = null)
        {
            // A save with no Ma must return a non-empty value, and the second save reuses it and
            // must return the same value, so an update never gets a new one.
            var ma = save(new DanhmucEntity { Ten = "Mục thử", Ghichu = "ghi chú" });
            Assert.False(string.IsNullOrEmpty(ma));
            Assert.Equal(ma, save(new DanhmucEntity { Ma = ma, Ten = "Mục đã sửa", Ghichu = "ghi chú" }));
            // Single fails on zero or on two matches, so the update must have replaced the row
            // rather than added another.
            var saved = list().Single(x => x.Ma == ma);
            // Comparing arrays checks name and note together: with note left null, the list must
            // show no note even though Ghichu was sent.
            Assert.Equal(new[] { "Mục đã sửa", note }, new[] { saved.Ten, saved.Ghichu });
            delete(ma);
            Assert.DoesNotContain(list(), x => x.Ma == ma);
        }

        /// <summary>
        /// Catalogues without a branch take only the account name and keep no note, so note stays
        /// null.
        /// </summary>
        [Fact]
        public void JobTitles() => SaveListDelete(x => _danhmuc.Nhapchucvu("admin", x), _danhmuc.GetLisChucvu, ma => _danhmuc.XoaChucVu("admin", ma));

        [Fact]
        public void EthnicGroups() => SaveListDelete(x => _danhmuc.DM_DANTOC_NH("admin", x), _danhmuc.DM_DANTOC_LKE, ma => _danhmuc.DM_DANTOC_XOA("admin", ma));

        [Fact]
        public void Religions() => SaveListDelete(x => _danhmuc.DM_TONGIAO_NH("admin", x), _danhmuc.DM_TONGIAO_LKE, ma => _danhmuc.DM_TONGIAO_XOA("admin", ma));

        /// <summary>
        /// Units are the one unbranched catalogue here whose list returns the note, so the expected
        /// note is passed in.
        /// </summary>
        [Fact]
        public void UnitsKeepTheirNote() => SaveListDelete(x => _danhmuc.DM_DVT_NH("admin", x), _danhmuc.DM_DVT_LKE, ma => _danhmuc.DM_DVT_XOA("admin", ma), "ghi chú");

        [Fact]
        public void DrugTypesBelongToOneBranch()
        {
            SaveListDelete(x => _danhmuc.DM_LOAITHUOC_NH("admin", "PK01", x), () => _danhmuc.DM_LOAITHUOC_LKE("PK01"), ma => _danhmuc.DM_LOAITHUOC_XOA("admin", "PK01", ma), "ghi chú");
            // A second drug type, saved with no note, is used only for the branch-isolation checks
            // below.
            var ma1 = _danhmuc.DM_LOAITHUOC_NH("admin", "PK01", new DanhmucEntity { Ten = "Kháng sinh" });
            Assert.DoesNotContain(_danhmuc.DM_LOAITHUOC_LKE("PK02"), x => x.Ma == ma1);
            // Deleting through PK02 must leave the PK01 row in place, so the delete has to match
            // the branch as well as Ma.
            _danhmuc.DM_LOAITHUOC_XOA("admin", "PK02", ma1);
            Assert.Contains(_danhmuc.DM_LOAITHUOC_LKE("PK01"), x => x.Ma == ma1);
            // Cleanup through the owning branch.
            _danhmuc.DM_LOAITHUOC_XOA("admin", "PK01", ma1);
        }

        [Fact]
        public void ServicesKeepEachPriceInTheirHistory()
        {
            // The first save opens the price history, and its Gia and Ngayad become the history's
            // first row.
            var ma = _danhmuc.DM_DICHVU_NH("admin", "PK01", new DichvuEntity { Ten = "Khám", Gia = 100000, Ngayad = 20260101 });
            // Saving again with the returned value renames the service and must add a second price
            // row instead of replacing the first.
            Assert.Equal(ma, _danhmuc.DM_DICHVU_NH("admin", "PK01", new DichvuEntity { Ma = ma, Ten = "Khám bệnh", Gia = 120000, Ngayad = 20260201 }));
            Assert.Equal("Khám bệnh", _danhmuc.DM_DICHVU_LKE("PK01").Single(x => x.Ma == ma).Ten);
            Assert.DoesNotContain(_danhmuc.DM_DICHVU_LKE("PK02"), x => x.Ma == ma);
            var history = _danhmuc.DM_DICHVU_LS_LKE("PK01", ma).Rows.Cast<DataRow>();
            // Each history row is rendered as Gia@Ngayad. The rows must come back in save order,
            // oldest first: 100000@20260101, then 120000@20260201.
            Assert.Equal(new[] { "100000@20260101", "120000@20260201" }, history.Select(r => r["Gia"] + "@" + r["Ngayad"]));
            _danhmuc.DM_DICHVU_XOA("admin", "PK01", ma);
            Assert.DoesNotContain(_danhmuc.DM_DICHVU_LKE("PK01"), x => x.Ma == ma);
            // Deleting the service must also empty its history for that branch.
            Assert.Empty(_danhmuc.DM_DICHVU_LS_LKE("PK01", ma).Rows);
        }

        [Fact]
        public void BranchesSaveMapActiveAndDelete()
        {
            var donvi = new Donvi { Madvi = "PKTEST", Ten = "Phòng khám thử", Diachi = "Huế", Sdt = "1", Giamdoc = "A", Ktt = "B", Active = "true", Url = "" };
            _danhmuc.Nhapthongtindonvi("admin", donvi);
            // Active is sent as "true" but must be listed as "C". After the edit below, "no" must
            // come back as "K".
            Assert.Equal("C", _danhmuc.GetListDonvi().Single(x => x.Madvi == "PKTEST").Active);
            donvi.Active = "no";
            donvi.Ten = "Đã sửa";
            _danhmuc.Nhapthongtindonvi("admin", donvi);
            // The second save reuses PKTEST, so it must update in place: Single fails if a row was
            // added, and Diachi must keep its value.
            var saved = _danhmuc.GetListDonvi().Single(x => x.Madvi == "PKTEST");
            Assert.Equal(new[] { "K", "Đã sửa", "Huế" }, new[] { saved.Active, saved.Ten, saved.Diachi });
            _danhmuc.XoaDonVi("admin", "PKTEST");
            Assert.DoesNotContain(_danhmuc.GetListDonvi(), x => x.Madvi == "PKTEST");
        }

        [Fact]
        public void SignInJoinsTheAccountWithItsBranch()
        {
            // The seeded account must come back with its own name plus the branch code and branch
            // name joined from its branch.
            var user = _hethong.Dangnhaphethong("admin", "admin");
            Assert.Equal(new[] { "admin", "PK01", "Phòng khám số 1" }, new[] { user.nsd, user.Madvi, user.Ten });
            // A wrong password must throw exactly Exception, since Assert.Throws rejects
            // subclasses, and it must carry this exact message.
            Assert.Equal("Chưa đăng ký sử dụng", Assert.Throws<Exception>(() => _hethong.Dangnhaphethong("admin", "x")).Message);
        }

        [Fact]
        public void MenusHoldWhatTheUserMayOpen()
        {
            // The top menu for admin must hold exactly these two codes, in this order.
            Assert.Equal(new[] { "Danhmuc", "Hethong" }, _hethong.DanhsachMenuNgang("admin").Rows.Cast<DataRow>().Select(r => (string)r["Ma"]));
            var items = _hethong.DsMenudoc("admin", "Danhmuc").Rows.Cast<DataRow>().Select(r => (string)r["Url"]).ToList();
            Assert.Equal(6, items.Count);
            Assert.Contains("/Danhmuc/Chucvu", items);
            // An unknown account must get empty tables, not an exception.
            Assert.Empty(_hethong.DanhsachMenuNgang("nobody").Rows);
            Assert.Empty(_hethong.DsMenudoc("nobody", "Danhmuc").Rows);
        }
    }
}

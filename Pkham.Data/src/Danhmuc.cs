/*
 * Stored-procedure wrappers for the catalog tables: units (Donvi), then several code lists that
 * share DanhmucEntity, and a list of items that uses DichvuEntity. Each group has the same three
 * calls. A list method runs a query through Dapper and returns typed rows. An insert passes the
 * nsd argument first to SqlData.ExecuteProcedure and returns the @MA value as a string. A delete
 * passes nsd and the key. The class holds no fields, so calls can come in any order and share no
 * state.
 */
using Core.Data;
using Dapper;
using Pkham.Data.Model;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pkham.Data
{
    public class Danhmuc
    {
        #region "đơn vị"
        /// <summary>
        /// Lấy ds donvi
        /// </summary>
        public IEnumerable<Donvi> GetListDonvi()
        {
            // Each list method opens its own connection from SqlData and closes it on both the
            // success and the failure path, so no connection outlives the call.
            var cnn = SqlData.GetConnection();
            try
            {
                // Dapper's Query buffers all rows into a list by default, so the returned sequence
                // can still be read after the connection is closed on the next line.
                var items = cnn.Query<Donvi>("PDONVI_LKE", commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                // The rethrow is a plain Exception carrying only the original message, so callers
                // see the text but not the original exception type or stack trace.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Nhật thông tin
        /// </summary>
        public void Nhapthongtindonvi(string nsd, Donvi donvi)
        {
            // Normalises the flag before saving: "true" or "True" becomes "C", and any other
            // value, such as "false" or "", becomes "K". Active must not be null because ToUpper
            // is called on it, and the caller's Donvi object is changed in place.
            donvi.Active = (donvi.Active.ToUpper() == "TRUE") ? "C" : "K";
            // Arguments follow nsd positionally, with Madvi first and Url last; the Donvi field ma
            // is not sent.
            SqlData.ExecuteProcedure(nsd, donvi.Madvi, donvi.Ten, donvi.Mact, donvi.Diachi, donvi.Sdt, donvi.Giamdoc, donvi.Ktt, donvi.Active,donvi.Url, procedurename: "HT_DONVI_NHAP");
        }
        /// <summary>
        /// Xoa donvi
        /// </summary>
        public void XoaDonVi(string nsd, string madvi)
        {
            SqlData.ExecuteProcedure(nsd, madvi, procedurename: "PDONVI_XOA");
        }
        #endregion
        #region "Chức vụ "
        /// <summary>
        /// Lấy danh sách chuc vu
        /// </summary>
        public IEnumerable<DanhmucEntity> GetLisChucvu()
        {
            var cnn = SqlData.GetConnection();
            try
            {
                var items = cnn.Query<DanhmucEntity>("DM_CHUCVU_LKE", commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// nhap chuc vu
        /// </summary>
        public string Nhapchucvu(string nsd, DanhmucEntity chucvu)
        {
            // Sends Ma and Ten after nsd and returns, through ToString, whatever ExecuteProcedure
            // yields for the output name @MA.
            return SqlData.ExecuteProcedure(nsd, chucvu.Ma, chucvu.Ten, returnvalue: "@MA", procedurename: "DM_CHUCVU_NH").ToString();
        }

        /// <summary>
        /// xoa chuc vu
        /// </summary>
        public void XoaChucVu(string nsd, string maCV)
        {
            SqlData.ExecuteProcedure(nsd, maCV, procedurename: "DM_CHUCVU_XOA");
        }
        #endregion
        #region "Dân tộc"
        public IEnumerable<DanhmucEntity> DM_DANTOC_LKE()
        {
            var cnn = SqlData.GetConnection();
            try
            {
                var items = cnn.Query<DanhmucEntity>("DM_DANTOC_LKE", commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// This follows the same pattern as Nhapchucvu.
        /// </summary>
        public string DM_DANTOC_NH(string nsd, DanhmucEntity danhmuc)
        {
            return SqlData.ExecuteProcedure(nsd, danhmuc.Ma, danhmuc.Ten, returnvalue: "@MA", procedurename: "DM_DANTOC_NH").ToString();
        }
        public void DM_DANTOC_XOA(string nsd, string madt)
        {
            SqlData.ExecuteProcedure(nsd, madt, procedurename: "DM_DANTOC_XOA");
        }
        #endregion
        #region "Tôn giáo"
        public IEnumerable<DanhmucEntity> DM_TONGIAO_LKE()
        {
            var cnn = SqlData.GetConnection();
            try
            {
                var items = cnn.Query<DanhmucEntity>("DM_TONGIAO_LKE", commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }
        }
        public string DM_TONGIAO_NH(string nsd, DanhmucEntity danhmuc)
        {
            return SqlData.ExecuteProcedure(nsd, danhmuc.Ma, danhmuc.Ten, returnvalue: "@MA", procedurename: "DM_TONGIAO_NH").ToString();
        }
        public void DM_TONGIAO_XOA(string nsd, string ma)
        {
            SqlData.ExecuteProcedure(nsd, ma, procedurename: "DM_TONGIAO_XOA");
        }
        #endregion

        #region "Loai thuoc"
        public IEnumerable<DanhmucEntity> DM_LOAITHUOC_LKE(string madvi)
        {
            var cnn = SqlData.GetConnection();
            try
            {
                var dyParam = new DynamicParameters();
                // Unlike the parameterless lists, this procedure receives madvi as a string
                // parameter named MADVI.
                dyParam.Add("MADVI", madvi, DbType.String);
                var items = cnn.Query<DanhmucEntity>("DM_LOAITHUOC_LKE", param: dyParam, commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }
        }
        public string DM_LOAITHUOC_NH(string nsd, string madvi, DanhmucEntity danhmuc)
        {
            // The order here is Ma, then madvi, then Ten and Ghichu; DM_DICHVU_NH puts madvi
            // before Ma, so the two argument lists are not interchangeable.
            return SqlData.ExecuteProcedure(nsd, danhmuc.Ma, madvi, danhmuc.Ten, danhmuc.Ghichu, returnvalue: "@MA", procedurename: "DM_LOAITHUOC_NH").ToString();
        }
        public void DM_LOAITHUOC_XOA(string nsd, string madvi, string ma)
        {
            // Deletion needs madvi as well as ma, passed in that order after nsd.
            SqlData.ExecuteProcedure(nsd, madvi, ma, procedurename: "DM_LOAITHUOC_XOA");
        }
        #endregion
        #region "DVT"
        public IEnumerable<DanhmucEntity> DM_DVT_LKE()
        {
            var cnn = SqlData.GetConnection();
            try
            {
                var items = cnn.Query<DanhmucEntity>("DM_DVT_LKE", commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }
        }
        public string DM_DVT_NH(string nsd, DanhmucEntity danhmuc)
        {
            // Unlike Nhapchucvu, DM_DANTOC_NH and DM_TONGIAO_NH, this insert also sends Ghichu.
            return SqlData.ExecuteProcedure(nsd, danhmuc.Ma, danhmuc.Ten, danhmuc.Ghichu, returnvalue: "@MA", procedurename: "DM_DVT_NH").ToString();
        }
        public void DM_DVT_XOA(string nsd, string ma)
        {
            SqlData.ExecuteProcedure(nsd, ma, procedurename: "DM_DVT_XOA");
        }
        #endregion
        #region "Dich vụ"
        public IEnumerable<DanhmucEntity> DM_DICHVU_LKE(string madvi)
        {
            var cnn = SqlData.GetConnection();
            try
            {
                var dyParam = new DynamicParameters();
                dyParam.Add("MADVI", madvi, DbType.String);
                var items = cnn.Query<DanhmucEntity>("DM_DICHVU_LKE", param: dyParam, commandType: CommandType.StoredProcedure);
                cnn.Close();
                return items;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }
        }
        public string DM_DICHVU_NH(string nsd, string madvi, DichvuEntity danhmuc)
        {
            // Gia goes as a float and Ngayad as an int, after madvi and Ma. DichvuEntity.Validate
            // is not called here, so an empty Ten reaches the procedure unless the caller checks
            // it first.
            return SqlData.ExecuteProcedure(nsd, madvi, danhmuc.Ma, danhmuc.Ten, danhmuc.Gia, danhmuc.Ngayad, returnvalue: "@MA", procedurename: "DM_DICHVU_NH").ToString();
        }
        public void DM_DICHVU_XOA(string nsd, string madvi, string ma)
        {
            SqlData.ExecuteProcedure(nsd, madvi, ma, procedurename: "DM_DICHVU_XOA");
        }
        public DataTable DM_DICHVU_LS_LKE(string madvi, string ma)
        {
            // Returns an untyped DataTable rather than entities, filled by SqlData.GetData from
            // madvi and ma in that order.
            return SqlData.GetData(madvi, ma, procedurename: "DM_DICHVU_LS_LKE");
        }
        #endregion
    }
}

/*
 * Handles sign-in and menu loading through stored procedures. Dangnhaphethong maps exactly one
 * matching row to Nguoisudung. The two menu methods return raw DataTables from SqlData.GetData,
 * keyed by the user ID, plus modunID for DsMenudoc.
 */
using Core.Data;
using Dapper;
using Pkham.Data.Model;
using System;
using System.Data;
using System.Linq;
namespace Pkham.Data
{
    public class Hethong
    {
        #region "Đăng nhập"
        public Nguoisudung Dangnhaphethong(string user, string pw)
        {
            IDbConnection cnn = SqlData.GetConnection();
            try
            {
                var pro = new DynamicParameters();
                pro.Add("user", user, DbType.String);
                pro.Add("pw", pw, DbType.String);
                var items = cnn.Query<Nguoisudung>("Dangnhaphethong", param: pro, commandType: CommandType.StoredProcedure);
                // SingleOrDefault gives null when no row comes back and throws when more than one
                // does. Either way the catch below closes the connection and rethrows the message.
                var nguoisudung = items.SingleOrDefault();
                if (nguoisudung == null)
                {
                    // This is thrown inside the try, so it also goes through the catch, which
                    // closes the connection before rethrowing the same text.
                    throw new Exception("Chưa đăng ký sử dụng");
                }
                cnn.Close();
                return nguoisudung;
            }
            catch (Exception ex)
            {
                cnn.Close();
                throw new Exception(ex.Message);
            }

        }
        #endregion

        
        #region "menu"
        public DataTable DanhsachMenuNgang(string userID)
        {
            return SqlData.GetData(userID, procedurename: "pht_menu_ngang");
        }
        public DataTable DsMenudoc(string userID, string modunID)
        {
            return SqlData.GetData(userID, modunID, procedurename: "pht_load_modun");
        }

        #endregion
    }
}

/*
 * Receives the row Dangnhaphethong reads, with Dapper matching result columns to properties by
 * name. CheckValidate throws on the first rule that fails.
 */
using System;
using Core.Common;

namespace Pkham.Data.Model
{
    public class Nguoisudung
    {
        public string nsd { get; set; }
        public string Matkhau { get; set; }
        public string sdt { get; set; }
        public string email { get; set; }
        public string ID_ns { get; set; }
        public string Active { get; set; }
        public bool Remember { get; set; }


        public string Tenhienthi { get; set; }
        public string Madvi { get; set; }
        public string Ten { get; set; }
        public string Giamdoc { get; set; }
        public string Ktt { get; set; }
 
        public void CheckValidate()
        {
            if (string.IsNullOrEmpty(this.nsd))
            {
                throw new Exception(" Không được nhập trống người sử dụng");
            }
            // Length is read only after the check above has ruled out null; a 200-character nsd
            // passes and one of 201 characters fails.
            if (this.nsd.Length > 200)
            {
                throw new Exception(" nsd có độ dài vượt quá 200");
            }
            if (string.IsNullOrEmpty(this.Matkhau))
            {
                throw new Exception("Bạn chưa nhập mật khẩu");
            }
            // email is optional: null or empty skips the format check, and any other value must
            // pass Utilities.ValidateEmail.
            if (!string.IsNullOrEmpty(this.email))
            {
                if (!Utilities.ValidateEmail(this.email))
                {
                    throw new Exception(" email không hợp lệ");
                }
            }
            
        }
        
    }
}

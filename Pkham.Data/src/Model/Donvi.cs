/*
 * Holds the row that GetListDonvi reads and Nhapthongtindonvi saves. CheckValidate throws on the
 * first rule that fails, so a caller sees one message at a time, each wrapped in loi: markers as
 * in the other models.
 */
using System;

namespace Pkham.Data.Model
{
    public class Donvi
    {
        public string Madvi { get; set; }
        public string Ten { get; set; }
        public string Diachi { get; set; }
        public string Sdt { get; set; }
        public string Giamdoc { get; set; }
        public string Ktt { get; set; }
        /// <summary>
        /// Nhapthongtindonvi overwrites this with "C" or "K" before saving, so after that call it
        /// no longer holds "TRUE".
        /// </summary>
        public string Active { get; set; }
        public string ma { get; set; }
        public string Mact { get; set; }
        public string Url { get; set; }
        public void CheckValidate()
        {
            // Madvi is the only required field; both null and "" fail here.
            if (string.IsNullOrEmpty(this.Madvi))
            {
                throw new Exception("loi:Mã đơn vị không nhập trống :loi");

            }
            // Ten, Diachi, Sdt, Giamdoc and Ktt may be left empty (null); given, they are limited
            // to 100, 100, 15, 50 and 50 characters.
            if (this.Ten?.Length > 100)
            {
                throw new Exception("loi:Ten có độ dài vượt quá 100 :loi");
            }
            if (this.Diachi?.Length > 100)
            {
                throw new Exception("loi:Diachi có độ dài vượt quá 100:loi ");
            }
            if (this.Sdt?.Length > 15)
            {
                throw new Exception("loi:Sdt có độ dài vượt quá 15 :loi");
            }
            if (this.Giamdoc?.Length > 50)
            {
                throw new Exception("loi:Giamdoc có độ dài vượt quá 50 :loi");
            }
            if (this.Ktt?.Length > 50)
            {
                throw new Exception("loi:Ktt có độ dài vượt quá 50:loi ");
            }

        }
    }
}

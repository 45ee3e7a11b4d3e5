/*
 * Row shape shared by most Danhmuc list and insert methods; Validate rejects only a null or empty
 * Ma and leaves Ten, Ghichu and TT unchecked.
 */
using System;

namespace Pkham.Data.Model
{
    public class DanhmucEntity
    {
        public string Ma { get; set; }
        public string Ten { get; set; }
        public string Ghichu { get; set; }
        public string TT { get; set; }
        public void Validate()
        {
            if (string.IsNullOrEmpty(Ma))
            {
                throw new Exception("loi:Mã không được nhập trống:loi");
            }
        }
    }
}

/*
 * Carries the fields DM_DICHVU_NH sends, with Gia as a float and Ngayad as an int; Validate
 * requires only Ten, so an empty Ma passes.
 */
using System;

namespace Pkham.Data.Model
{
    public class DichvuEntity
    {
        public string Ma { get; set; }
        public string Ten { get; set; }
        public float Gia { get; set; }
        public int Ngayad { get; set; }
        public void Validate()
        {
            if (string.IsNullOrEmpty(Ten))
            {
                throw new Exception("loi:Tên dịch vụ không được nhập trống:loi");
            }
        }

    }
}

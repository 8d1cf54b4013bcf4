// Plain stand-in for the Bmob Unity SDK (cn.bmob.exception): the error a request may answer with
// (the local time server never fails, so none is made).
using System;

namespace cn.bmob.exception {
    public class BmobException : Exception {
    }
}

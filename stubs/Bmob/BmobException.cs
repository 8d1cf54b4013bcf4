// Plain stand-in for the Bmob Unity SDK (cn.bmob.exception): the error a request answers with.
using System;

namespace cn.bmob.exception {
    public class BmobException : Exception {
        public BmobException(string message) : base(message) {
        }
    }
}

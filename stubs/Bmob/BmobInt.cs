// Plain stand-in for the Bmob Unity SDK (cn.bmob.io): an int value of a response.
namespace cn.bmob.io {
    public class BmobInt {
        private readonly int _value;

        public BmobInt(int value) {
            _value = value;
        }

        public int Get() {
            return _value;
        }
    }
}

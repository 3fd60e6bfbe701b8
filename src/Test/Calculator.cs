namespace WeatherSensor_Pro.Test {
    /// <summary>
    /// 简单计算器类，用于演示
    /// </summary>
    public class Calculator {
        /// <summary>
        /// 加法运算
        /// </summary>
        public int Add(int a, int b) {
            // Plain int addition; overflow wraps silently since no checked context is used.
            return a + b;
        }

        /// <summary>
        /// 减法运算
        /// </summary>
        public int Subtract(int a, int b) {
            // Plain int subtraction; overflow wraps silently.
            return a - b;
        }
    }
}

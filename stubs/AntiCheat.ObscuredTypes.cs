// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): the value is kept
// XOR-encoded with a random key, both in public fields so that Newtonsoft.Json round-trips them as they are.
// Implicit conversions both ways; equality and ToString act on the plain value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// No cheating detection is done in these stubs. The toolkit's obscured types also keep a plain
    /// fake copy of the value that ObscuredCheatingDetector compares against, and these structs
    /// leave that out.
    /// </summary>
    static class ObscuredKey
    {
        internal static int NewInt() { return Random.Shared.Next(1, int.MaxValue); }
        internal static long NewLong() { return Random.Shared.NextInt64(1, long.MaxValue); }
    }

    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        public int cryptoKey;
        public int hiddenValue;

        public ObscuredInt(int value)
        {
            cryptoKey = ObscuredKey.NewInt();
            hiddenValue = value ^ cryptoKey;
        }

        int Decrypt() { return hiddenValue ^ cryptoKey; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Decrypt(); }
        public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Decrypt() + 1); }
        public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt(value.Decrypt() - 1); }

        public bool Equals(ObscuredInt other) { return Decrypt() == other.Decrypt(); }
        public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
        public override int GetHashCode() { return Decrypt().GetHashCode(); }
        public override string ToString() { return Decrypt().ToString(); }
        public string ToString(string format) { return Decrypt().ToString(format); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        public int cryptoKey;
        public int hiddenValue;

        public ObscuredFloat(float value)
        {
            cryptoKey = ObscuredKey.NewInt();
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
        }

        float Decrypt() { return BitConverter.Int32BitsToSingle(hiddenValue ^ cryptoKey); }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Decrypt(); }

        public bool Equals(ObscuredFloat other) { return Decrypt().Equals(other.Decrypt()); }
        public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
        public override int GetHashCode() { return Decrypt().GetHashCode(); }
        public override string ToString() { return Decrypt().ToString(); }
    }

    [Serializable]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>
    {
        public long cryptoKey;
        public long hiddenValue;

        public ObscuredDouble(double value)
        {
            cryptoKey = ObscuredKey.NewLong();
            hiddenValue = BitConverter.DoubleToInt64Bits(value) ^ cryptoKey;
        }

        double Decrypt() { return BitConverter.Int64BitsToDouble(hiddenValue ^ cryptoKey); }

        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
        public static implicit operator double(ObscuredDouble value) { return value.Decrypt(); }

        public bool Equals(ObscuredDouble other) { return Decrypt().Equals(other.Decrypt()); }
        public override bool Equals(object obj) { return obj is ObscuredDouble && Equals((ObscuredDouble)obj); }
        public override int GetHashCode() { return Decrypt().GetHashCode(); }
        public override string ToString() { return Decrypt().ToString(); }
    }

    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        public int cryptoKey;
        public int hiddenValue;

        public ObscuredBool(bool value)
        {
            cryptoKey = ObscuredKey.NewInt();
            hiddenValue = (value ? 1 : 0) ^ cryptoKey;
        }

        bool Decrypt() { return (hiddenValue ^ cryptoKey) != 0; }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Decrypt(); }

        public bool Equals(ObscuredBool other) { return Decrypt() == other.Decrypt(); }
        public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
        public override int GetHashCode() { return Decrypt().GetHashCode(); }
        public override string ToString() { return Decrypt().ToString(); }
    }

    /// <summary>
    /// The toolkit's ObscuredString is also a string type with implicit conversions. Here only a
    /// static EncryptDecrypt is kept, and it uses one fixed key.
    /// </summary>
    public static class ObscuredString
    {
        const string Key = "dc-airhockey";

        // XOR with a fixed key: applying it twice gives the original string back.
        public static string EncryptDecrypt(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            char[] chars = new char[value.Length];
            for (int i = 0; i < value.Length; i++) chars[i] = (char)(value[i] ^ Key[i % Key.Length]);
            return new string(chars);
        }
    }
}

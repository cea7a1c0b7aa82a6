// CoinController names CoinManager without a using of its namespace.
global using Unicorn;
using UnityEngine;

namespace Unicorn
{
    /// <summary>
    /// Keeps the coin, diamond and crack balances only in PlayerPrefs and reads them fresh on each
    /// get; a key that was never set reads as 0.
    /// </summary>
    public class CoinManager : ManualSingletonMonoDontDestroyOnLoad<CoinManager>
    {
        private const string KEY_COINS = "KEY_COINS";
        private const string KEY_DIAMONS = "KEY_DIAMONS";
        private const string KEY_CRACKS = "KEY_CRACKS";

        public int Coins
        {
            get { return PlayerPrefs.GetInt(KEY_COINS); }
        }

        public int Diamons
        {
            get { return PlayerPrefs.GetInt(KEY_DIAMONS); }
        }

        public int Cracks
        {
            get { return PlayerPrefs.GetInt(KEY_CRACKS); }
        }

        /// <summary>
        /// Each add or remove reads the current balance and writes the sum back. For example, with
        /// 30 coins, AddCoins(20) stores 50.
        /// </summary>
        public void AddCoins(int value)
        {
            PlayerPrefs.SetInt(KEY_COINS, Coins + value);
        }

        /// <summary>
        /// There is no lower bound: RemoveCoins(50) with 30 coins stores -20.
        /// </summary>
        public void RemoveCoins(int value)
        {
            PlayerPrefs.SetInt(KEY_COINS, Coins - value);
        }

        public void AddDiamons(int value)
        {
            PlayerPrefs.SetInt(KEY_DIAMONS, Diamons + value);
        }

        public void RemoveDiamons(int value)
        {
            PlayerPrefs.SetInt(KEY_DIAMONS, Diamons - value);
        }

        public void AddCracks(int value)
        {
            PlayerPrefs.SetInt(KEY_CRACKS, Cracks + value);
        }

        public void RemoveCracks(int value)
        {
            PlayerPrefs.SetInt(KEY_CRACKS, Cracks - value);
        }
    }
}

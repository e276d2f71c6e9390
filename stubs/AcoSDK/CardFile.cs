// Stand-in for the accounting engine's SDK (see README): not the engine. The card-file work that
// every card class of this stand-in shares; each class only declares its fields and its keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace AcoSDK
{
    /// <summary>
    /// A card file is the list of cards of one kind in the open company, numbered from 1. The buffer
    /// holds the card being read or written, the key fields what a search looks for.
    /// </summary>
    public abstract class CardFile
    {
        private readonly string file;
        private readonly Dictionary<int, string[]> keys;
        private JObject buffer = new JObject();
        private JObject key = new JObject();
        private int position;

        /// <param name="keys">Index followed by the card fields of that key, e.g. 1, "CuNumber".</param>
        protected CardFile(string file, params object[] keys)
        {
            this.file = file;
            this.keys = new Dictionary<int, string[]>();
            for (int i = 0; i < keys.Length; i++)
            {
                int index = (int)keys[i];
                List<string> fields = new List<string>();
                while (i + 1 < keys.Length && keys[i + 1] is string)
                    fields.Add((string)keys[++i]);
                this.keys[index] = fields.ToArray();
            }
        }

        public int CardPos { get; set; }

        protected int KeyCardPos { get; set; }

        protected JArray Cards { get { return Company.Cards(file); } }

        public void BlankCard()
        {
            buffer = new JObject();
            CardPos = 0;
        }

        public void BlankKey()
        {
            key = new JObject();
            KeyCardPos = 0;
        }

        public int GetCard(int cardPos)
        {
            return Load(cardPos, true);
        }

        public int ReserveCard(int cardPos)
        {
            return Load(cardPos, true);
        }

        public int FreeCard()
        {
            return Cards == null ? Status.NoCompany : Status.Success;
        }

        public virtual int ReserveCardNumber()
        {
            return FreeCard();
        }

        public int FreeCardNumber()
        {
            return FreeCard();
        }

        /// <summary>
        /// Stores the buffer as a new card; a card with the same primary key refuses it. The new card
        /// gets the next unique number of its file.
        /// </summary>
        public virtual int AddCard()
        {
            JArray cards = Cards;
            if (cards == null)
                return Status.NoCompany;
            if (keys.ContainsKey(1) && keys[1].Length > 0
                && Order(1).Any(cp => Compare(1, Card(cp), buffer) == 0))
                return Status.NumberAlreadyUsed;
            foreach (var field in GetType().GetProperties().Where(p => p.Name.EndsWith("Unique")))
                buffer[field.Name] = cards.Select(c => Value<int>(c[field.Name])).DefaultIfEmpty().Max() + 1;
            cards.Add(new JObject());
            return Write(cards.Count);
        }

        /// <summary>
        /// Rewrites card cardPos with the buffer.
        /// </summary>
        protected int Write(int cardPos)
        {
            if (Card(cardPos) == null)
                return Cards == null ? Status.NoCompany : Status.NotFound;
            foreach (var field in GetType().GetProperties().Where(p => p.Name.EndsWith("TimeModified")))
                buffer[field.Name] = DateTime.Now;
            OnWrite(buffer);
            Cards[cardPos - 1] = buffer.DeepClone();
            return Load(cardPos, true);
        }

        /// <summary>
        /// Lets a card file fill the fields that follow from the others before a card is stored.
        /// </summary>
        protected virtual void OnWrite(JObject card)
        {
        }

        public int FindKey(int index, bool getCard)
        {
            return Load(Order(index).FirstOrDefault(cp => Compare(index, Card(cp), key) == 0), getCard);
        }

        public int SearchKey(int index, bool getCard)
        {
            return Load(Order(index).FirstOrDefault(cp => Compare(index, Card(cp), key) >= 0), getCard);
        }

        public int GetFromPrimaryKey()
        {
            return FindKey(1, true);
        }

        public int FirstKey(int index, bool getCard)
        {
            return Load(Order(index).FirstOrDefault(), getCard);
        }

        public int LastKey(int index, bool getCard)
        {
            return Load(Order(index).LastOrDefault(), getCard);
        }

        public int NextKey(int index, bool getCard)
        {
            return Load(Order(index).SkipWhile(cp => cp != position).Skip(1).FirstOrDefault(), getCard);
        }

        public int PrevKey(int index, bool getCard)
        {
            return Load(Order(index).TakeWhile(cp => cp != position).LastOrDefault(), getCard);
        }

        /// <summary>
        /// Positions on a card; the key fields and the key's card position follow it.
        /// </summary>
        private int Load(int cardPos, bool getCard)
        {
            JObject card = Card(cardPos);
            if (card == null)
                return Cards == null ? Status.NoCompany : Status.NotFound;
            position = cardPos;
            KeyCardPos = cardPos;
            foreach (string field in keys.Values.SelectMany(f => f))
                key[field] = card[field] == null ? null : card[field].DeepClone();
            if (getCard)
            {
                buffer = (JObject)card.DeepClone();
                CardPos = cardPos;
            }
            return Status.Success;
        }

        protected JObject Card(int cardPos)
        {
            return Company.Card(file, cardPos);
        }

        /// <summary>
        /// The card positions in the order of key index, then of position.
        /// </summary>
        private IEnumerable<int> Order(int index)
        {
            JArray cards = Cards;
            List<int> order = Enumerable.Range(1, cards == null ? 0 : cards.Count).ToList();
            order.Sort((a, b) =>
            {
                int result = Compare(index, Card(a), Card(b));
                return result != 0 ? result : a - b;
            });
            return order;
        }

        private int Compare(int index, JObject a, JObject b)
        {
            foreach (string field in keys.ContainsKey(index) ? keys[index] : new string[0])
            {
                int result = CompareValues(a[field], b[field]);
                if (result != 0)
                    return result;
            }
            return 0;
        }

        private static int CompareValues(JToken a, JToken b)
        {
            bool aNull = a == null || a.Type == JTokenType.Null;
            bool bNull = b == null || b.Type == JTokenType.Null;
            if (aNull || bNull)
                return (aNull ? 0 : 1) - (bNull ? 0 : 1);
            return ((JValue)a).CompareTo((JValue)b);
        }

        /// <summary>
        /// Card position of the first card of file whose field holds value, or 0.
        /// </summary>
        protected static int Locate(string file, string field, JToken value)
        {
            JArray cards = Company.Cards(file);
            if (cards == null || value == null || value.Type == JTokenType.Null)
                return 0;
            for (int i = 0; i < cards.Count; i++)
                if (CompareValues(cards[i][field], value) == 0)
                    return i + 1;
            return 0;
        }

        protected static T Value<T>(JToken token)
        {
            return token == null || token.Type == JTokenType.Null ? default(T) : token.ToObject<T>();
        }

        private static JToken Token(object value)
        {
            return value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return Value<T>(buffer[name]);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            buffer[name] = Token(value);
        }

        /// <summary>
        /// An indexed member: one array a dimension, index i at position i.
        /// </summary>
        protected T GetAt<T>(string name, params int[] index)
        {
            JToken token = buffer[name];
            foreach (int i in index)
                token = token is JArray && i >= 0 && i < ((JArray)token).Count ? token[i] : null;
            return Value<T>(token);
        }

        protected void SetAt(string name, object value, params int[] index)
        {
            if (!(buffer[name] is JArray))
                buffer[name] = new JArray();
            JArray array = (JArray)buffer[name];
            for (int k = 0; k < index.Length; k++)
            {
                while (array.Count <= index[k])
                    array.Add(JValue.CreateNull());
                if (k == index.Length - 1)
                    array[index[k]] = Token(value);
                else
                {
                    if (!(array[index[k]] is JArray))
                        array[index[k]] = new JArray();
                    array = (JArray)array[index[k]];
                }
            }
        }

        /// <summary>
        /// A key field: PKey_CuNumber and Key_CuNumber both stand for the card field CuNumber.
        /// </summary>
        protected T GetKey<T>([CallerMemberName] string name = null)
        {
            return Value<T>(key[name.Substring(name.IndexOf('_') + 1)]);
        }

        protected void SetKey(object value, [CallerMemberName] string name = null)
        {
            key[name.Substring(name.IndexOf('_') + 1)] = Token(value);
        }
    }
}

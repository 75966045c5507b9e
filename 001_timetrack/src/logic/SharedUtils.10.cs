using System;
using System.Drawing;
using Newtonsoft.Json;

namespace time.track.logic
{
    public static partial class SharedUtils
    {
        private static readonly JsonSerializerSettings ImagesAsPng = new JsonSerializerSettings { Converters = { new ImagePngConverter() } };

        /// <summary>A copy that shares nothing with the value, pictures (such as the company logo) included.</summary>
        public static T DeepCopy<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, ImagesAsPng), ImagesAsPng);

        /// <summary>Writes a picture as its PNG bytes and reads it back as a bitmap.</summary>
        private class ImagePngConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Image).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(Utils.Bitmap2Bytes(new Bitmap((Image)value)));

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
                reader.TokenType == JsonToken.Null ? null : Utils.Bytes2Bitmap(Convert.FromBase64String((string)reader.Value));
        }
    }
}

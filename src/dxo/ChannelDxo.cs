/*
 * Converts a PeerCast Channel into a ChannelDto by copying each field, including a nested TrackDto
 * built from channel.track. ImportCommand passes toDto as a method group to Select.
 */
using pecastarter.dto;
using pecastarter.model.peercast;

namespace pecastarter.dxo
{
    static class ChannelDxo
    {
        /// <summary>
        /// Dtoに変換する
        /// </summary>
        /// <param name="channel">PeerCastのチャンネル</param>
        /// <returns>変換後のDtoデータ</returns>
        public static ChannelDto toDto(Channel channel)
        {
            // channel.track must be non-null, because its fields are read directly and a null
            // track throws NullReferenceException.
            return new ChannelDto
            {
                name = channel.name,
                id = channel.id,
                type = channel.type,
                genre = channel.genre,
                desc = channel.desc,
                url = channel.url,
                comment = channel.comment,
                track = new ChannelDto.TrackDto
                {
                    title = channel.track.title,
                    artist = channel.track.artist,
                    album = channel.track.album,
                    genre = channel.track.genre,
                    contact = channel.track.contact,
                },
            };
        }
    }
}

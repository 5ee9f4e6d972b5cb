/*
 * Converts a LogDto into a new Log entity by copying genre, description and comment, and this
 * conversion sets nothing else.
 */
using pecastarter.common;
using pecastarter.dto;
using pecastarter.entity;
using pecastarter.model;

namespace pecastarter.dxo
{
    static class LogDxo
    {
        /// <summary>
        /// Entityに変換する
        /// </summary>
        /// <param name="dto">dtoData</param>
        /// <returns>変換後のEntityデータ</returns>
        public static Log toEntity(LogDto dto)
        {
            // A null dto throws NullReferenceException on the first property read.
            return new Log
            {
                genre = dto.genre,
                description = dto.description,
                comment = dto.comment,
            };
        }
    }
}

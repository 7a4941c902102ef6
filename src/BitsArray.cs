/*
 * Packs booleans, signed and unsigned integers of any width up to 32 bits, quantized fractions and
 * null-terminated UTF-8 strings into a byte array, and unpacks them in the same order. Bits go in
 * from the least significant bit of each byte upward. Writes advance byte_size and bit_pos and
 * grow the array through enlarge; reads advance read_byte_pos and the same bit_pos. Values carry
 * no type or length tags, so a reader must call the read methods in exactly the order and with the
 * same bit widths the writer used. Strings are byte-aligned: on both sides they skip the rest of a
 * partly filled byte.
 */
using System;
using System.Text;


//用来做二进制网络传输的基本数值读写操作类，不区分字节序
public class BitsArray
{
    //协议缓冲区
    public byte[] byte_ary = new byte[0];

    /// <summary>
    /// Count of fully written bytes; when bit_pos is non-zero, the byte at this index is the one
    /// being filled.
    /// </summary>
    uint byte_size = 0;         //已经写了多少字节
    uint read_byte_pos = 0;     //已经读取了多少字节
    /// <summary>
    /// Shared by the read and write paths, so mixing reads and writes on one instance moves a
    /// single bit offset for both cursors.
    /// </summary>
    uint bit_pos = 0;           //Byte内bit位置指针，LSB

    /// <summary>
    /// 设置协议数据
    /// </summary>
    /// <param name="ary"></param>
    public void set_byte_ary(byte[] ary)
    {
        // Treats every byte of the given array as already written, so the whole array is readable
        // from the start.
        byte_ary = ary;
        byte_size = (uint)byte_ary.Length;
        read_byte_pos = 0;
        bit_pos = 0;
    }

    /// <summary>
    /// 预约空间
    /// </summary>
    /// <param name="add_size"></param>
    public void enlarge( uint add_size )
    {
        // Grows only when fewer than add_size bytes remain after the current write byte; the extra
        // +1 keeps the partly filled byte at byte_size inside the array. Example: on an empty
        // array, enlarge(1) makes a 2-byte array and copies the old contents in.
        if( byte_ary.Length <= (add_size + byte_size) )
        {
            byte[] ary_new = new byte[ add_size + byte_size + 1 ];
            System.Buffer.BlockCopy( byte_ary, 0, ary_new, 0, byte_ary.Length );
            byte_ary = ary_new;
        }
    }

    //返回包含pad在内的Byte数
    public uint get_byte_size()
    {
        // Counts a partly filled byte as a whole one: byte_size 2 with bit_pos 3 gives 3.
        if( bit_pos > 0 )
            return byte_size + 1;
        else
            return byte_size;
    }


    /// <summary>
    /// 写入真假值
    /// </summary>
    /// <param name="b">true/false</param>
    /// <returns>true/false</returns>
    private bool _write_flag( bool b )
    {
        // Sets or clears only the bit at bit_pos, so the other bits of the current byte keep their
        // values.
        if( b )
            byte_ary[ byte_size ] |= (byte)(1 << (int)bit_pos);
        else
            byte_ary[ byte_size ] &= (byte)(~(1 << (int)bit_pos));
        bit_pos ++;                                     //写入下一位
        if( bit_pos >= 8 )
        {
            ++ byte_size;
            bit_pos &= 7;
        }
        return b;
    }

    /// <summary>
    /// 写入不确定位数的无符号数值
    /// </summary>
    /// <param name="i">要写入的数值，范围：[0,2^bits-1]</param>
    /// <param name="bits">写入bits位，不足向高位补零（8实际占用9位）</param>
    private void _write_u32(uint i, uint bits)
    {
        // Widths above 32 are clamped; a width of 0 writes nothing.
        if(bits > 32)
            bits = 32;

        uint bits_left = bits;
        while( bits_left > 0 )
        {
            int byte_left = 8 - (int)bit_pos;
            int bit_writed = byte_left <= bits_left ? (int)byte_left : (int)bits_left;
            // Keeps the bits below bit_pos and replaces everything above them, so bits of this
            // byte past the chunk end up zero. Example: at bit_pos 5, writing 11 in 4 bits puts
            // its low 3 bits (011) in bits 5 to 7, moves to the next byte, then puts the remaining
            // 1 in bit 0.
            byte_ary[ byte_size ] =                     //(低位bit_pos)
                (byte)(
                    (byte_ary[ byte_size ] & ( (1<<(int)bit_pos) - 1))
                        |
                    ((i >> ((int)(bits-bits_left) )) & ((1 << bit_writed) - 1)) << (int)(bit_pos)
                    );

            bit_pos += (uint)bit_writed;            //写入下一位
            if( bit_pos >= 8 ) 
            {
                byte_size++;                                //本Byte已满
                bit_pos &= 7;
            }
            bits_left -= (uint)bit_writed;
        }
    }

    /// <summary>
    /// 写入真假值
    /// </summary>
    /// <param name="b">true/false值</param>
    public void write_bool( bool b )
    {
        enlarge( 1 );
        _write_flag( b );
    }

    /// <summary>
    /// 写入有符号整数
    /// </summary>
    /// <param name="i">要写入的数值，范围：[-(2^(bits-1)-1),2^(bits-1)-1]</param>
    /// <param name="bits">写入bits位(8实际要占用9位)</param>
    public void write_int(int i, uint bits)
    {
        if(bits == 0)
            return ;

        // Reserves 4 bytes past byte_size before the sign bit and magnitude are written.
        enlarge( 4 );
        // Sign-magnitude encoding: one sign bit followed by the absolute value in bits-1 bits, so
        // the whole value takes exactly bits bits. Example: write_int(-5, 4) writes 1, then 101.
        if( i < 0 )
        {
            _write_flag( true );
            _write_u32( (uint)(-i), bits-1 );
        }
        else
        {
            _write_flag( false );
            _write_u32( (uint)i, bits-1 );
        }
    }

    /// <summary>
    /// 写入无符号整数
    /// </summary>
    /// <param name="i">要写入的值[-(2^(bits-1)-1),2^(bits-1)-1]</param>
    /// <param name="bits">bits</param>
    public void write_uint(uint i, uint bits)
    {
        enlarge( 4 );
        _write_u32( i, bits ); 
    }

    /// <summary>
    /// 写入一个小数[-1, 1)
    /// </summary>
    /// <param name="f">要写入的值</param>
    /// <param name="bits">写入的位数</param>
    public void write_decimal(double f, uint bits)
    {
        // Maps [-1, 1] linearly onto [0, 2^bits-1] and truncates. Example: f = 0 with bits 8 gives
        // 0.5*255 = 127.5, stored as 127, which read_decimal returns as about -0.0039.
        write_uint( (uint)(((f + 1)*0.5) * ((1<<(int)bits)-1) ), bits );
    }

    /// <summary>
    /// 写入一个单向小数[0, 1]
    /// </summary>
    /// <param name="f">要写入的值</param>
    /// <param name="bits">写入的位数</param>
    public void write_udecimal(double f, uint bits)
    {
        // Example: f = 1 with bits 4 stores 15; f = 0.5 stores 7 after truncation.
        write_uint( (uint)(f * ((1<<(int)bits)-1) ), bits );
    }

    /// <summary>
    /// 写入字符串（UTF8），空字符结束
    /// </summary>
    /// <param name="str">字符串数据</param>
    public void write_str( string str )
    {
        // 字符串中可能包含utf8格式的非英文字符，需要获得字符串转换成utf8后的字节数。
        byte[] bytes = Encoding.UTF8.GetBytes(str);

        // Size includes the 0 terminator; GetBytes throws on a null string, and a string holding
        // U+0000 would be cut there by read_str.
        int size = bytes.Length + 1;
        // Moves to the next whole byte and leaves any unused high bits of the partial byte as they
        // are; read_str skips them the same way.
        if (bit_pos > 0)                    //写入单位是Byte，不是bit
        {
            byte_size++;
            bit_pos = 0;
        }
        enlarge( (uint)size );
        for( int i = 0; i < size-1; i ++)
            byte_ary[ i + byte_size ] = bytes[ i ];

        // Example: "ab" at byte_size 4 fills bytes 4 and 5, sets byte_size to 7 and puts the 0 at
        // index 6.
        byte_size += (uint)size;
        byte_ary[ byte_size-1 ] = 0;    //空字符0结束
    }

    /// <summary>
    /// 读取真假标志
    /// </summary>
    /// <returns>true/false</returns>
    private bool _read_flag()
    {
        // Reads bit bit_pos of the byte at read_byte_pos; after bit 7 the cursor moves on to the
        // next byte.
        bool b = Convert.ToBoolean(byte_ary[read_byte_pos] & (1<<(int)bit_pos));
        bit_pos ++;                                     //下一位
        if( bit_pos >= 8 )
        {
            ++ read_byte_pos;
            bit_pos &= 7;
        }
        return b;
    }

    /// <summary>
    /// 返回剩余的可读bit数
    /// </summary>
    /// <returns></returns>
    public uint read_bits_available()
    {
        // Example: with 4 bytes set by set_byte_ary, reading 10 bits leaves read_byte_pos 1 and
        // bit_pos 2, so 3*8-2 = 22 bits remain.
        return (byte_size-read_byte_pos)*8-bit_pos;
    }

    /// <summary>
    /// 读取一个真假值
    /// </summary>
    /// <returns>读取的值</returns>
    public bool read_bool()
    {
        return _read_flag();
    }

    /// <summary>
    /// 读取一个整数
    /// </summary>
    /// <param name="bits">读取的位数</param>
    /// <returns>返回读取的值</returns>
    public int read_int(uint bits)
    {
        if(bits == 0)
            return 0;
        // Mirrors write_int: the first bit is the sign, and the next bits-1 bits are the
        // magnitude.
        if( _read_flag() )
            return -(int)_read_u32( bits-1 );
        else
            return (int)_read_u32( bits-1 );
    }

    /// <summary>
    /// 读取一个无符号整数
    /// </summary>
    /// <param name="bits">读取的位数</param>
    /// <returns>返回读取的值</returns>
    public uint read_uint(uint bits)
    {
        return _read_u32( bits );
    }

    /// <summary>
    /// 读取一个小数
    /// </summary>
    /// <param name="bits">读取的位数</param>
    /// <returns>返回读取的值</returns>
    public double read_decimal(uint bits)
    {
        // Inverse of write_decimal's mapping; results fall on a grid of 2/(2^bits-1) steps.
        return _read_u32( bits ) * 2.0 / ((1<<(int)bits)-1) -1.0;
    }

    /// <summary>
    /// 读取一个单向小数
    /// </summary>
    /// <param name="bits">读取的位数</param>
    /// <returns>返回读取的值</returns>
    public double read_udecimal(uint bits)
    {
        return (double)_read_u32( bits ) / ((1<<(int)bits)-1);
    }


    /// <summary>
    /// 读取字符串数据
    /// </summary>
    /// <returns>返回读取的字符串</returns>
    public string read_str()
    {
        string s = System.String.Empty;
        // Aligns to the next whole byte exactly as write_str does before writing.
        if( bit_pos > 0 )                           //GetByte操作，+1但不+8
        {
            ++read_byte_pos;
            bit_pos = 0;
        }
        uint i;                                     //行尾Byte
        for( i = read_byte_pos; i <= byte_ary.Length; i ++)                       //找到下一个空字符，首尾
        {
            // A 0 right at the cursor yields an empty string and consumes just the terminator.
            if( Convert.ToInt32(byte_ary.GetValue( (int)i )) == 0)
            {
                byte[] c = new byte[ i - read_byte_pos];
                System.Buffer.BlockCopy(byte_ary, (int)read_byte_pos, c, 0, (int)(i-read_byte_pos));
                // Steps past the terminator so the next read starts on the following value.
                read_byte_pos = i + 1;                              //下一条起始（m_read_byte是Byte指针）
                s = Encoding.UTF8.GetString(c);
                break;
            }
        }
        return s;
    }

    /// <summary>
    /// 读取一个无符号整数
    /// </summary>
    /// <param name="bits">读取的位数</param>
    /// <returns>返回读取的值</returns>
    private uint _read_u32(uint bits)
    {
        // Same clamping and chunking as _write_u32, so reads return the bits in the order they
        // were written.
        if(bits > 32)
            bits = 32;
        uint result = 0;
        int bits_left = (int)bits;
        while( bits_left > 0 )
        {
            int byte_left = 8 - (int)bit_pos;
            int bit_need_read = byte_left <= bits_left ? (int)byte_left : (int)bits_left;
            // Shifts the current byte down by bit_pos, masks bit_need_read bits and places them
            // above the bits already gathered.
            result |= ((((uint)(byte_ary[ read_byte_pos ]>>(int)bit_pos)) & ((1U<<bit_need_read)- 1U)) << (int)(bits-bits_left));

            bit_pos += (uint)bit_need_read;                 //读取下一位
            if( bit_pos >= 8 ) 
            {
                ++ read_byte_pos;
                bit_pos &= 7;
            }

            bits_left -= bit_need_read;
        }
        return result;
    }

    public int position
    {
        get
        {
            // Byte index of the read cursor; a byte being read partway is not counted.
            return ((int)read_byte_pos);
        }
    }

    public int length
    {
        get
        {
            // Complete written bytes only; get_byte_size also counts a partly filled byte.
            return ((int)byte_size);
        }
    }
}

/*
 * Builds and runs the web host. It registers the database context, the mail settings and the four
 * data-access classes, sets up bearer-token checking, and then maps the attribute-routed
 * controllers.
 */
using System;
using System.Text;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using melvoRix.BO;
using melvoRix.Context;
using melvoRix.Interface;
using melvoRix.Repository;

var builder = WebApplication.CreateBuilder(args);

// Connects through the MySQL provider to a MariaDB 10.11 server. The context and the scoped
// data-access classes each get one instance per request.
builder.Services.AddDbContext<AppDbContext>(options => options.UseMySql(
    builder.Configuration.GetConnectionString("DefaultConnection"), new MariaDbServerVersion(new Version(10, 11))));
builder.Services.Configure<MailSettings>(builder.Configuration.GetSection("MailSettings"));
builder.Services.AddScoped<IEmailDA, EmailDA>();
builder.Services.AddScoped<IAccountDA, AccountDA>();
builder.Services.AddScoped<ICustomerDA, CustomerDA>();
builder.Services.AddScoped<IWorkerDA, WorkerDA>();

// Tokens must be signed with the key from AppSettings:Secret.
builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
    options.TokenValidationParameters = new TokenValidationParameters
    {
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(builder.Configuration["AppSettings:Secret"])),
        ValidateIssuer = false,
        ValidateAudience = false
    });
// Response names come out camel-cased, such as responseCode, which is how the tests read them.
builder.Services.AddControllers().AddNewtonsoftJson();

var app = builder.Build();
// Authentication must run before authorization so that controller.User holds the token's claims
// when Authorize and LoginUser read them.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();
